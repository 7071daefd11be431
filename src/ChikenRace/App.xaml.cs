/*
 * Wires the application's startup, exit and unhandled-error events, loads the stored high score,
 * caps rendering at 60 frames per second and shows a PageSwitcher as the root visual. Outside a
 * debugger, errors are marked handled and passed to the hosting page as a JavaScript error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Diagnostics;

namespace ChikenRace
{
	public partial class App : Application
	{

		public App()
		{
			this.Startup += this.Application_Startup;
			this.Exit += this.Application_Exit;
			this.UnhandledException += this.Application_UnhandledException;

			// Runs in the constructor, before Startup creates the PageSwitcher, so the value is
			// loaded before any screen exists.
			HighScore.ReadHighScore();	//最高得点をアイソレーテッドストレージから読み込んでみる

			this.Host.Settings.MaxFrameRate = 60;
			InitializeComponent();
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			this.RootVisual = new PageSwitcher();
		}

		private void Application_Exit(object sender, EventArgs e)
		{
		}

		private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
		{
			if (!Debugger.IsAttached)
			{
				e.Handled = true;
				// The report is queued on the dispatcher, so the page call runs after this handler
				// has returned.
				Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
			}
		}

		private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
		{
			try
			{
				string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
				// Double quotes and line breaks are escaped so the text fits inside the
				// double-quoted JavaScript string literal built below.
				errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n");

				HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
			}
			catch (Exception)
			{
			}
		}
	}
}
