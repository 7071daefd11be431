using System;
using System.IO;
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

		public Session(string page = Plugin.DefaultPage, int frameRate = 10000)
		{
			Console.SetOut(output);
			plugin = new Plugin(page);
			System.Windows.Application.Current.Host.Settings.MaxFrameRate = frameRate;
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

		public void Dispose()
		{
			StoredHighScore = saved;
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
