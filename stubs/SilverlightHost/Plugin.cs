// Stand-in for Silverlight's browser plug-in: loads ChikenRace.App as if from PAGE and passes on a
// user's actions, one a line from standard input (the README lists them). Nothing is drawn: `show`
// prints the page.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SilverlightHost
{
	public class Plugin
	{
		public const string DefaultPage = "http://127.0.0.1:8080/ChikenRace.xap";

		readonly Application app;
		readonly Stopwatch clock = Stopwatch.StartNew();
		Point mouse;

		public Plugin(string page)
		{
			CompositionTarget.Reset();
			Deployment.Current = new Deployment();
			app = new ChikenRace.App();
			app.Host.Source = new Uri(page);
			Guard(app.RaiseStartup);
		}

		public static void Main(string[] args)
		{
			var plugin = new Plugin(args.Length > 0 ? args[0] : DefaultPage);
			while (plugin.Do(Console.ReadLine() ?? "quit"))
			{
			}
		}

		UIElement Page => ((UserControl)app.RootVisual).Content;

		/// <summary>Carries out one action; false once the application has exited.</summary>
		public bool Do(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault())
			{
				case null:
					break;
				case "show":
					Show();
					break;
				case "click":
					Button button = Visible(app.RootVisual).OfType<Button>().FirstOrDefault(b => b.Name == words[1] && b.IsEnabled);
					if (button == null)
					{
						Console.WriteLine("[host] no visible, enabled button " + words[1]);
					}
					else
					{
						Guard(button.RaiseClick);
					}
					break;
				case "type":
					TextBox box = Visible(app.RootVisual).OfType<TextBox>().FirstOrDefault(t => t.Name == words[1]);
					if (box == null)
					{
						Console.WriteLine("[host] no visible text box " + words[1]);
					}
					else
					{
						box.Text = string.Join(" ", words.Skip(2));
					}
					break;
				case "press":
					Guard(() => Page.RaiseMouseLeftButtonDown(At(words)));
					break;
				case "release":
					Guard(() => Page.RaiseMouseLeftButtonUp(At(words)));
					break;
				case "move":
					Guard(() => Page.RaiseMouseMove(At(words)));
					break;
				case "wait":
					for (int frame = int.Parse(words[1]); frame > 0; frame--)
					{
						Frame();
					}
					break;
				case "quit":
					Guard(app.RaiseExit);
					return false;
				default:
					Console.WriteLine("[host] unknown action: " + line);
					break;
			}
			return true;
		}

		Point At(string[] words)
		{
			if (words.Length >= 3)
			{
				mouse = new Point(double.Parse(words[1]), double.Parse(words[2]));
			}
			return mouse;
		}

		/// <summary>One frame at Host.Settings.MaxFrameRate: the dispatcher's queue, then Rendering.</summary>
		void Frame()
		{
			TimeSpan end = clock.Elapsed + TimeSpan.FromSeconds(1.0 / app.Host.Settings.MaxFrameRate);
			Guard(Deployment.Current.Dispatcher.Run);
			Guard(CompositionTarget.RaiseRendering);
			TimeSpan rest = end - clock.Elapsed;
			if (rest > TimeSpan.Zero)
			{
				Thread.Sleep(rest);
			}
		}

		/// <summary>An exception from the application's code goes to Application.UnhandledException.</summary>
		void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (!app.RaiseUnhandledException(e))
				{
					Console.Error.WriteLine("[host] unhandled: " + e);
				}
			}
		}

		static IEnumerable<FrameworkElement> Visible(UIElement element)
		{
			if (element.Visibility != Visibility.Visible)
			{
				yield break;
			}
			if (element is FrameworkElement framework)
			{
				yield return framework;
			}
			foreach (UIElement child in element.ChildElements)
			{
				foreach (FrameworkElement below in Visible(child))
				{
					yield return below;
				}
			}
		}

		void Show()
		{
			Console.WriteLine("page " + Page.GetType().Name);
			foreach (FrameworkElement element in Visible(app.RootVisual).Where(e => e.Name != null))
			{
				object text = element is TextBlock block ? block.Text
					: element is TextBox textBox ? textBox.Text
					: element is ContentControl control ? control.Content : null;
				Console.WriteLine("  " + element.Name + " " + element.GetType().Name + (text != null ? ": " + text : ""));
				if (element is DataGrid grid && grid.ItemsSource != null)
				{
					foreach (object row in grid.ItemsSource)
					{
						Console.WriteLine("    " + string.Join(" ", row.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(row))));
					}
				}
			}
		}
	}
}
