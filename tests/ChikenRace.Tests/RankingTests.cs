/*
 * Tests that drive the game against a local ranking site and check the score table it shows. Each
 * test starts a RankingSite on a loopback port that the OS picks. Some tests seed scores first by
 * posting forms straight to ranking.cgi. The game is then played through Session commands, and the
 * test checks the printed lines. Race(84, Page) is expected to score 5,460.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using GameHelper;
using RankingServer;
using Xunit;

namespace ChikenRace.Tests
{
	/// <summary>The game posts to and reads from the ranking site stand-in, on a free loopback port.</summary>
	public class RankingTests : GameTest
	{
		readonly string site;
		readonly RankingSite ranking;

		public RankingTests()
		{
			// Port 0 makes the OS choose a free port. The listener is stopped again so that
			// RankingSite can bind that port itself.
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			site = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			ranking = new RankingSite(site);
			ranking.Start();
		}

		public override void Dispose()
		{
			ranking.Stop();
			base.Dispose();
		}

		string Page => site + "ChikenRace.xap";

		string Post(string form)
		{
			using (var http = new HttpClient())
			{
				// Blocks on Result so each seeding post is stored before the game asks for the
				// ranking.
				return http.PostAsync(site + "ranking.cgi", new StringContent(form)).Result.Content.ReadAsStringAsync().Result;
			}
		}

		[Fact]
		public void PostedScoreShowsInTheRankingBestFirst()
		{
			Post("name=Bob&score=9999&mode=regist&hoge=key");
			Post("name=Carol&score=12&mode=regist&hoge=key");
			using (Session game = Race(84, Page))
			{
				game.Do("wait 500", "type TextName Alice Smith");
				// The second click finds no enabled BtnSubmit, so the first click has already
				// taken it away and only one score is sent.
				Assert.Contains("[host] no visible, enabled button BtnSubmit", game.Do("click BtnSubmit", "click BtnSubmit"));
				string page = game.WaitFor("DataGridRanking");
				// The rows come sorted by score, so Alice's 5,460 sits between Bob's 9,999 and
				// Carol's 12.
				Assert.Contains("Rank=1 Score=9,999 Name=Bob\n    Rank=2 Score=5,460 Name=Alice Smith\n    Rank=3 Score=12 Name=Carol", page);
				Assert.DoesNotContain("BtnSubmit", page);
			}
		}

		[Fact]
		public void TitleShowsTheRankingUntilClosed()
		{
			Post("name=Carol&score=12&mode=regist&hoge=key");
			Post("name=Bob&score=9999&mode=regist&hoge=key");
			using (var game = new Session(Page))
			{
				Assert.DoesNotContain("DataGridRanking", game.Do("show"));
				// a second click while the first request is on its way sends nothing more
				Assert.Equal("", game.Do("click HighScoreButton", "click HighScoreButton", "wait 1"));
				Assert.Contains("Rank=1 Score=9,999 Name=Bob\n    Rank=2 Score=12 Name=Carol", game.WaitFor("Name=Carol"));
				Assert.DoesNotContain("DataGridRanking", game.Do("click ButtonClose", "show"));
			}
		}

		[Fact]
		public void EmptyNameIsAskedForAndNothingIsSent()
		{
			using (Session game = Race(84, Page))
			{
				string said = game.Do("wait 500", "click BtnSubmit", "wait 30", "show");
				Assert.Contains("[message] Input your name.", said);
				Assert.Contains("BtnSubmit Button: Submit", said);
				// The site's reply holds no ranking entry, which shows the empty name registered
				// nothing.
				Assert.DoesNotContain("<ranking ", Post("hoge=key"));
			}
		}

		[Fact]
		public void SiteErrorsAreShownAndSubmitComesBack()
		{
			using (Session game = Race(84, Page))
			{
				game.Do("wait 500");
				var client = new Ranking();
				client.RankingError += (sender, e) => Console.WriteLine("[error] " + e.Error);
				// The comma in "5,460" makes the site reject the score, and the handler prints the
				// error so WaitFor can see it.
				client.PostScore("Alice", "5,460");
				Assert.Contains("[error] The score is not a whole number.", game.WaitFor("[error]"));

				// Once the site is down, the next submit fails with an HttpRequestException, and
				// BtnSubmit must be clickable again afterwards.
				ranking.Stop();
				game.Do("type TextName Alice", "click BtnSubmit");
				Assert.Contains("[message] System.Net.Http.HttpRequestException", game.WaitFor("[message]"));
				Assert.DoesNotContain("[host]", game.Do("click BtnSubmit"));
			}
		}

		[Fact]
		public void CancelWhilePostingReportsCanceled()
		{
			using (Session game = Race(84, Page))
			{
				game.Do("wait 500", "type TextName Alice", "click BtnSubmit", "click BtnCancel");
				string said = game.WaitFor("[message]");
				Assert.Contains("[message] canceled", said);
				Assert.DoesNotContain("HighScoreControl", said);
			}
		}
	}
}
