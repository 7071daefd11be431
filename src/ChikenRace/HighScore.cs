/*
 * Keeps the best score as display text, backed by a one-line file in isolated storage.
 * ReadHighScore should run first: it turns storage on and reads the first line, using 1,000 if the
 * file is empty. On any exception it turns storage off and uses 1,000. WriteOutHighScore then
 * replaces the file with _highestScore, or keeps the score only in memory when storage is off.
 */
using System.IO;
using System.IO.IsolatedStorage;

namespace ChikenRace
{
	public class HighScore
	{
		const string DefaultValue = "1,000";

		static string dummy = DefaultValue;
		static bool IsIsolatedStorageEnabled = false;

		public static readonly string _fileName = "TohoTewireisen_highscore.txt";
		public static string _highestScore;

		public static void WriteOutHighScore()
		{
			if (IsIsolatedStorageEnabled)
			{
				using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
				{
					using (IsolatedStorageFileStream fs = new IsolatedStorageFileStream(_fileName, FileMode.Create, store))
					{
						using (StreamWriter sw = new StreamWriter(fs))
						{
							sw.WriteLine(_highestScore);
						}
					}
				}
			}
			else
			{
				dummy = _highestScore;
			}
		}

		public static string ReadHighScore()
		{
			try
			{
				IsIsolatedStorageEnabled = true;

				using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
				{
					// OpenOrCreate makes a first run create an empty file instead of failing.
					using (IsolatedStorageFileStream fs = new IsolatedStorageFileStream(_fileName, FileMode.OpenOrCreate, store))
					{
						using (StreamReader sr = new StreamReader(fs))
						{
							string str = sr.ReadLine();
							if (str != null)
							{
								_highestScore = str;
							}
							else
							{
								_highestScore = DefaultValue;
							}
						}
					}
				}
			}
			catch
			{
				IsIsolatedStorageEnabled = false;
				_highestScore = DefaultValue;
			}
			return _highestScore;
		}
	}
}
