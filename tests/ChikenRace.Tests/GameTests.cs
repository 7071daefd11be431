/*
 * Plays the game end to end through the host's text actions. Each test opens a Session, passes it
 * actions such as click, wait N (frames), press and show, and checks what the host printed for
 * them or fields of GameScreen.Instance. Show prints "page" and the page's type, then each visible
 * named element as its name, type and text, and the Contains checks match those lines.
 * StoredHighScore, from the base class, is set before a session to seed the title's high score,
 * and is read after one to see what the game kept. Race(n) gives a session with a race under way,
 * and each test's expected numbers follow from its n.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ChikenRace.Model.Characters;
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
				// The first session expects 1,000 as the title's high score, with StoredHighScore
				// left as the base class has it.
				Assert.IsType<PageSwitcher>(Application.Current.RootVisual);
				string page = game.Do("show");
				Assert.StartsWith("page Title", page);
				Assert.Contains("StartButton Button: Start", page);
				Assert.Contains("HighScoreButton Button: High Score", page);
				Assert.Contains("TextBlockHighScore TextBlock: 1,000", page);
			}
			// The stored text has a thousands comma and a trailing newline, and the title shows
			// its value as 12,345.
			StoredHighScore = "12,345\n";
			using (var game = new Session())
			{
				Assert.Contains("TextBlockHighScore TextBlock: 12,345", game.Do("show"));
			}
		}

		[Fact]
		public void RaceStoppedShortOfTheCliffEndsOnTheGameOverPageWithTheBonus()
		{
			using (Session game = Race(84))
			{
				// 2,460 running, and 3,000 for stopping between 109 and 114
				string page = game.Do("wait 500", "show");
				// The 500 frames cover the stop and the move to the game over page.
				Assert.StartsWith("page GameOver", page);
				Assert.Contains("ScoreText TextBlock: 5,460", page);
			}
		}

		[Fact]
		public void RunningScoreFollowsTheSpeedTiers()
		{
			using (var game = new Session())
			{
				game.Do("click StartButton", "wait 60", "press", "wait 1");
				GameScreen screen = GameScreen.Instance;
				for (int frame = 0; frame < 100; frame++)
				{
					int before = screen.score;
					game.Do("wait 1");
					double speed = screen.orin.speed;
					// Speed tiers: at 5 or more the score gains 70 a frame, above 4.5 it gains 50,
					// above 1.5 it gains 30, and otherwise 20. For example, a speed of 4.6 gives
					// 50. Speed is read after the frame, so the expected gain is worked out from
					// the speed that frame ended with.
					Assert.Equal(speed >= 5 ? 70 : speed > 4.5 ? 50 : speed > 1.5 ? 30 : 20, screen.score - before);
				}
				// After 100 frames of holding, the top tier has been reached.
				Assert.True(screen.orin.speed >= 5);
			}
		}

		/// <summary>
		/// The bonus on top of the running score depends on the stop position. Stopping at 237.99
		/// gives 1,950 with no bonus. Stopping at 137.12 gives 4,360, which is 2,360 plus 2,000.
		/// Stopping at 100.88, at the edge, gives 6,550, which is 2,550 plus 4,000.
		/// </summary>
		[Theory]
		[InlineData(73, 237.99, "1,950")]   // 230 and beyond: no bonus
		[InlineData(82, 137.12, "4,360")]   // 2000
		[InlineData(85, 100.88, "6,550")]   // at the edge: 4000
		public void StopBonusGrowsNearerTheCliff(int hold, double stop, string score)
		{
			using (Session game = Race(hold))
			{
				game.Do("wait 130");
				Assert.Equal(Orin.Status.laststop, GameScreen.Instance.orin.Playerstatus);
				// Compared to 2 decimal places.
				Assert.Equal(stop, GameScreen.Instance.orin.position.X, 2);
				Assert.Contains("ScoreText TextBlock: " + score, game.Do("wait 400", "show"));
			}
		}

		[Fact]
		public void PressingAgainWhileStoppingBrakesHarder()
		{
			using (Session game = Race(100))
			{
				game.Do("wait 5", "press", "wait 1");
				double speed = GameScreen.Instance.orin.speed;
				game.Do("wait 1");
				// A press while stopping takes a further 0.09 off the speed in one frame, compared
				// to 6 decimal places. The luggage also becomes isolate.
				Assert.Equal(speed - 0.09, GameScreen.Instance.orin.speed, 6);
				Assert.Equal(Nimotsu.Status.isolate, GameScreen.Instance.orinNimotsu.status);
				// held to the end, this race would have gone over the edge
				Assert.Contains("ScoreText TextBlock: 6,600", game.Do("wait 600", "show"));
			}
		}

		[Fact]
		public void HoldingTooLongFallsOffTheCliffWithNoBonus()
		{
			using (Session game = Race(100))
			{
				GameScreen screen = GameScreen.Instance;
				// Steps one frame at a time so the checks below run on the first dropping frame,
				// while the fall sound's MediaElement is still in LayoutRoot.
				while (screen.orin.Playerstatus != Orin.Status.dropping)
				{
					game.Do("wait 1");
				}
				// the fall sound plays, and its element goes when it ends
				Assert.Single(screen.LayoutRoot.Children.OfType<MediaElement>());
				double y = screen.orin.position.Y;
				game.Do("wait 30");
				// The MediaElement stub ends its Play through the dispatcher, so within 30 frames
				// the element is gone. Meanwhile the fall moves Orin down.
				Assert.Empty(screen.LayoutRoot.Children.OfType<MediaElement>());
				Assert.True(screen.orin.position.Y > y);
				Assert.Equal(Nekoguruma.Status.dropping, screen.orinNekoguruma.status);
				Assert.Contains("ScoreText TextBlock: 3,600", game.Do("wait 400", "show"));
			}
		}

		[Fact]
		public void FrameBudgetEndsARaceNobodyPlays()
		{
			using (var game = new Session())
			{
				game.Do("click StartButton", "wait 60");
				// With no press, the page is still the race after 12,059 frames past the opening
				// wait of 60. It turns to game over on the 12,060th frame, with a score of 0.
				Assert.StartsWith("page GameScreen", game.Do("wait 12059", "show"));
				string page = game.Do("wait 1", "show");
				Assert.StartsWith("page GameOver", page);
				Assert.Contains("ScoreText TextBlock: 0", page);
			}
		}

		[Theory]
		[InlineData("click BtnToTitle")]
		[InlineData("press 10 10")]
		public void GameOverGoesBackToTheTitle(string action)
		{
			using (Session game = Race(20))
			{
				Assert.StartsWith("page GameOver", game.Do("wait 400", "show"));
				// Both the BtnToTitle button and a press anywhere on the page lead back to the
				// title.
				Assert.StartsWith("page Title", game.Do(action, "show"));
			}
		}

		[Fact]
		public void BetterScoreIsKeptAcrossStartsAndOffersThePostingForm()
		{
			using (Session game = Race(84))
			{
				string page = game.Do("wait 500", "show");
				Assert.Contains("TextName TextBox", page);
				Assert.Contains("BtnSubmit Button: Submit", page);
				Assert.Contains("BtnCancel Button: Cancel", page);
				// The posting form shows the score without a separator (5460), while ScoreText
				// shows 5,460.
				Assert.Contains("TextBlockScore TextBlock: 5460", page);
				Assert.Contains("GameOver01Image Image", page);
			}
			// The better score is saved with a thousands comma.
			Assert.Equal("5,460", StoredHighScore.Trim());
			using (var game = new Session())
			{
				Assert.Contains("TextBlockHighScore TextBlock: 5,460", game.Do("show"));
			}
			// the stored score is read back the same where the thousands separator is not a comma
			CultureInfo culture = CultureInfo.CurrentCulture;
			// de-DE groups thousands with a dot. A race scoring 400 must still compare below the
			// stored "5,460", so no posting form appears and the stored score stays the same.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				using (Session game = Race(20))
				{
					string page = game.Do("wait 400", "show");
					Assert.StartsWith("page GameOver", page);
					Assert.Contains("ScoreText TextBlock: 400", page);
					Assert.DoesNotContain("HighScoreControl", page);
				}
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
			Assert.Equal("5,460", StoredHighScore.Trim());
		}

		[Fact]
		public void AllClearAbove100000HidesTheGameOverPicture()
		{
			using (Session game = Race(20))
			{
				// Setting the score mid-race makes the final score 100,020. That is above 100000,
				// so the second game over picture replaces the first.
				GameScreen.Instance.score = 100000;
				string page = game.Do("wait 400", "show");
				Assert.Contains("ScoreText TextBlock: 100,020", page);
				Assert.DoesNotContain("GameOver01Image", page);
				Assert.Contains("GameOver02Image Image", page);
			}
		}

		[Fact]
		public void UnhandledErrorIsReportedToThePageOnOneLine()
		{
			// a stored high score that is not a number breaks the comparison at game over
			StoredHighScore = "bad\"score\n";
			using (Session game = Race(20))
			{
				string said = game.Do("wait 400");
				// HtmlWindow.Eval prints each script as "[page] " plus the code, so the report
				// starts at the first such mark.
				string report = said.Substring(said.IndexOf("[page] "));
				Assert.StartsWith("[page] throw new Error(\"Unhandled Error in Silverlight 2 Application ", report);
				// The double quote in the stored text comes out as a single quote, which keeps the
				// script's string literal whole.
				Assert.Contains("'bad'score'", report);
				Assert.EndsWith("\");\n", report);
				// The only newline is the last character, so the whole report is on one line.
				Assert.Equal(report.Length - 1, report.IndexOf('\n'));
			}
		}
	}
}
