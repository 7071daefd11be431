/*
 * Client for a server ranking script, reached by relative URI over one WebClient. PostScore
 * registers a name and score and GetScore asks for the list; both POST form data, and the
 * completion handler parses the reply as XML. A single OK result becomes RankingData passed to
 * RankingReceive, while other codes, cancels, network errors and parse failures reach
 * RankingError. IsPosting makes GetScore do nothing while a request is pending.
 */
using System;
using System.Windows;
using System.Xml.Linq;
using System.Linq;
using System.Net;
using System.Windows.Browser;
using System.Globalization;
using System.Collections.Generic;

namespace GameHelper
{
	public class RankingErrorEventArgs : EventArgs
	{
		public string Error;
	}
	
	public class RankingReceiveEventArgs : EventArgs
	{
		public List<RankingData> data;
	}
	
	public class RankingData
	{
		int rank;
		
		public int Rank
		{
			get { return rank; }
			set { rank = value; }
		}
		
		string score;
		
		public string Score
		{
			get { return score; }
			set { score = value; }
		}
		
		string name;
		
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string date;

		public string host;
	}
	
	public class Result
	{
		public string resultcode;
	}
	
	public class Ranking
	{
		public string CgiName
		{
			get { return cginame; }
			set { cginame = value; }
		}

		string cginame = "ranking.cgi";

		WebClient client = new WebClient();
		
		public Ranking()
		{
			client.UploadStringCompleted += new UploadStringCompletedEventHandler(client_UploadStringCompleted);
		}
		
		public void PostScore(string name, string score)
		{
			string postdata =
	        	string.Format("name={0}&score={1}&mode=regist&hoge=RANKING_KEY_PLACEHOLDER",
	        	HttpUtility.UrlEncode(name), score);
		        IsPosting = true;
		        client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", postdata);
		}
		
		public void GetScore()
		{
			string postdata =
	        	string.Format("hoge=RANKING_KEY_PLACEHOLDER");
		        // A pending request makes this return silently, raising no event.
		        if (IsPosting)
		        {
		        	return;
		        }
		        IsPosting = true;
		        client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", postdata);
		}

		public void Cancel()
		{
			// A cancelled request completes with Cancelled set and is reported as the error text
			// canceled.
			client.CancelAsync();
		}
		
		bool IsPosting;

		void client_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
		{
			// Cleared first so every outcome below allows a new request.
			IsPosting = false;
	        if (e.Cancelled)
	        {
				OnError("canceled");
	            return;
	        }

	        if (e.Error != null)
	        {
				OnError(e.Error.ToString());
				return;
	        }

	        try
	        {
				XDocument doc = XDocument.Parse(e.Result);
					
				var al =
					from ranking_response in doc.Descendants("result")
					select new Result
					{
						resultcode = ranking_response.Value
					};

				List<Result> rr = al.ToList();
				// temprank advances inside the projection, which runs once at ToList, so three
				// ranking elements get ranks 1, 2 and 3 in document order.
				int temprank = 1;
				// One OK result lists the rankings, and a first code other than OK is reported as
				// the error. Several results starting with OK give an empty list, and no results
				// make rr[0] throw into the catch.
				if(rr.Count() == 1 && rr[0].resultcode == "OK")
				{
					// Scores are parsed as uint and regrouped, so 1234567 shows as 1,234,567; a
					// non-numeric score throws into the catch.
					var rd =
			        	from bbs_response in doc.Descendants("ranking")
			        	select new RankingData
			        	{
					  		Rank = temprank++,
							date = (string)bbs_response.Attribute("date"),
					  		Name = HttpUtility.UrlDecode((string)bbs_response.Attribute("name")),
					  		Score = string.Format("{0}", 
					  			uint.Parse((string)bbs_response.Attribute("score"))
									.ToString("N0", CultureInfo.InvariantCulture)),
							host = (string)bbs_response.Attribute("host")
			        	};
			
					List<RankingData> rankingdata = rd.ToList();
					OnReceive(rankingdata);
				}
				else if(rr[0].resultcode != "OK")
				{
					OnError(rr[0].resultcode);
				}
				else
				{
					OnReceive(new List<RankingData>());
				}
	        }
			catch (Exception ee)
			{
				OnError(ee.ToString());
				return;
			}
		}
		
		public delegate void RankingErrorHandler(object sender, RankingErrorEventArgs e);
		public RankingErrorHandler RankingError;
		
		public delegate void RankingReceiveHandler(object sender, RankingReceiveEventArgs e);
		public RankingReceiveHandler RankingReceive;
		
		/// <summary>
		/// Raises RankingError only when a handler is attached; otherwise the error is dropped.
		/// </summary>
		protected void OnError(string error)
		{
			if (RankingError != null)
			{
				this.RankingError(this, new RankingErrorEventArgs(){ Error = error});
			}
		}
		
		protected void OnReceive(List<RankingData> rankingdata)
		{
			if (RankingReceive != null)
			{
				this.RankingReceive(this, new RankingReceiveEventArgs(){ data =  rankingdata});
			}
		}
	}
}
