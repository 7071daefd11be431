// Stand-in for the web site's ranking.cgi: keeps the posted scores in memory while it runs and
// answers with the ranking, best first, in the XML that GameHelper.Ranking reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace RankingServer
{
	public class RankingSite
	{
		class Entry
		{
			public string Name, Date, Host;
			public uint Score;
		}

		readonly List<Entry> entries = new List<Entry>();
		readonly HttpListener listener = new HttpListener();

		/// <param name="prefix">Where the site is, such as http://127.0.0.1:8080/.</param>
		public RankingSite(string prefix)
		{
			listener.Prefixes.Add(prefix);
		}

		public static void Main(string[] args)
		{
			string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
			new RankingSite(prefix).Start();
			Console.WriteLine("ranking.cgi at " + prefix + "ranking.cgi; Ctrl+C stops it");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			listener.Start();
			Serve();
		}

		public void Stop()
		{
			listener.Close();
		}

		async void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;   // stopped
				}
				Answer(context);
			}
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			if (!context.Request.Url.AbsolutePath.EndsWith("/ranking.cgi"))
			{
				response.StatusCode = 404;
				response.Close();
				return;
			}
			var form = new Dictionary<string, string>();
			foreach (string field in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&'))
			{
				string[] pair = field.Split('=', 2);
				form[WebUtility.UrlDecode(pair[0])] = pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : "";
			}
			string result = "OK";
			if (form.GetValueOrDefault("mode") == "regist")
			{
				string name = form.GetValueOrDefault("name");
				if (string.IsNullOrEmpty(name))
				{
					result = "No name.";
				}
				else if (!uint.TryParse(form.GetValueOrDefault("score"), NumberStyles.None, CultureInfo.InvariantCulture, out uint score))
				{
					result = "The score is not a whole number.";
				}
				else
				{
					lock (entries)
					{
						entries.Add(new Entry
						{
							Name = name,
							Score = score,
							Date = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture),
							Host = context.Request.RemoteEndPoint.Address.ToString(),
						});
					}
				}
			}
			var answer = new XElement("ranking_response", new XElement("result", result));
			if (result == "OK")
			{
				lock (entries)
				{
					answer.Add(entries.OrderByDescending(e => e.Score).Select(e => new XElement("ranking",
						new XAttribute("date", e.Date),
						new XAttribute("name", WebUtility.UrlEncode(e.Name)),
						new XAttribute("score", e.Score),
						new XAttribute("host", e.Host))));
				}
			}
			byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
			response.ContentType = "text/xml; charset=utf-8";
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
