using System.Windows;
using Xunit;

namespace ChikenRace.Tests
{
	public class GameTests : GameTest
	{
		[Fact]
		public void TitleShowsTheStoredHighScore()
		{
			using (var game = new Session())
			{
				Assert.IsType<PageSwitcher>(Application.Current.RootVisual);
				string page = game.Do("show");
				Assert.StartsWith("page Title", page);
				Assert.Contains("StartButton Button: Start", page);
				Assert.Contains("HighScoreButton Button: High Score", page);
				Assert.Contains("TextBlockHighScore TextBlock: 1,000", page);
			}
			StoredHighScore = "12,345\n";
			using (var game = new Session())
			{
				Assert.Contains("TextBlockHighScore TextBlock: 12,345", game.Do("show"));
			}
		}
	}
}
