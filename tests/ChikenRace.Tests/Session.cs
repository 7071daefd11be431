using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.IO.IsolatedStorage;
using SilverlightHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChikenRace.Tests
{
	/// <summary>The game started in the host, as a user starts it; Do feeds it the user's lines.</summary>
	public sealed class Session : IDisposable
	{
		readonly TextWriter console = Console.Out;
		readonly StringWriter output = new StringWriter();
		readonly Plugin plugin;

		/// <summary>Frames pass as fast as the machine runs them, rather than 60 a second.</summary>
		public Session(string page = Plugin.DefaultPage)
		{
			Console.SetOut(output);
			plugin = new Plugin(page);
			System.Windows.Application.Current.Host.Settings.MaxFrameRate = 10000;
		}

		/// <summary>Carries out the lines and returns what they printed.</summary>
		public string Do(params string[] lines)
		{
			output.GetStringBuilder().Clear();
			foreach (string line in lines)
			{
				plugin.Do(line);
			}
			return output.ToString();
		}

		/// <summary>
		/// Lets frames pass, showing the page after each, until what is printed holds the text (for up
		/// to ten seconds); returns what the last frame printed.
		/// </summary>
		public string WaitFor(string text)
		{
			var clock = Stopwatch.StartNew();
			string said;
			while (!(said = Do("wait 1", "show")).Contains(text) && clock.Elapsed.TotalSeconds < 10)
			{
				Thread.Sleep(5);
			}
			return said;
		}

		public void Dispose()
		{
			plugin.Do("quit");
			Console.SetOut(console);
		}
	}

	/// <summary>Each test starts with no stored high score and leaves the store as it found it.</summary>
	public abstract class GameTest : IDisposable
	{
		readonly string saved = StoredHighScore;

		protected GameTest()
		{
			StoredHighScore = null;
		}

		public virtual void Dispose()
		{
			StoredHighScore = saved;
		}

		/// <summary>Start, then hold the button for the given frames and let go.</summary>
		protected static Session Race(int hold, string page = Plugin.DefaultPage)
		{
			var game = new Session(page);
			game.Do("click StartButton", "wait 60", "press", "wait " + hold, "release");
			return game;
		}

		protected static string StoredHighScore
		{
			get
			{
				using (var store = IsolatedStorageFile.GetUserStoreForApplication())
				{
					if (!store.FileExists(HighScore._fileName))
					{
						return null;
					}
					using (var reader = new StreamReader(store.OpenFile(HighScore._fileName, FileMode.Open)))
					{
						return reader.ReadToEnd();
					}
				}
			}
			set
			{
				using (var store = IsolatedStorageFile.GetUserStoreForApplication())
				{
					if (value == null)
					{
						store.DeleteFile(HighScore._fileName);
						return;
					}
					using (var writer = new StreamWriter(store.OpenFile(HighScore._fileName, FileMode.Create)))
					{
						writer.Write(value);
					}
				}
			}
		}
	}
}
