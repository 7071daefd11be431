// Stand-in for Silverlight's runtime: the browser bridge (System.Windows.Browser), WebClient as
// Silverlight has it (System.Net), and the namespaces System.Windows.Ink and System.Windows.Documents,
// which the game only names in usings.
using System.ComponentModel;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Windows;

namespace System.Windows.Browser
{
	public static class HtmlPage
	{
		public static HtmlWindow Window { get; } = new HtmlWindow();
	}

	public class HtmlWindow
	{
		/// <summary>No browser: the script is written to standard output.</summary>
		public object Eval(string code)
		{
			Console.WriteLine("[page] " + code);
			return null;
		}
	}

	public static class HttpUtility
	{
		public static string UrlEncode(string s) => Net.WebUtility.UrlEncode(s);

		public static string UrlDecode(string s) => Net.WebUtility.UrlDecode(s);
	}
}

namespace System.Net
{
	public delegate void UploadStringCompletedEventHandler(object sender, UploadStringCompletedEventArgs e);

	public class UploadStringCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal UploadStringCompletedEventArgs(string result, Exception error, bool cancelled) : base(error, cancelled, null)
		{
			Result = result;
		}

		public string Result { get; }
	}

	/// <summary>
	/// A relative address is taken against the page the application came from; the completion is
	/// raised through the dispatcher, as cancelled when CancelAsync came first. One request at a time,
	/// as in Silverlight: another started before the completion throws.
	/// </summary>
	public class WebClient
	{
		static readonly HttpClient http = new HttpClient();

		CancellationTokenSource pending;

		public event UploadStringCompletedEventHandler UploadStringCompleted;

		public void UploadStringAsync(Uri address, string method, string data)
		{
			if (pending != null)
			{
				throw new NotSupportedException("WebClient does not support concurrent I/O operations.");
			}
			pending = new CancellationTokenSource();
			Send(new Uri(Application.Current.Host.Source, address), method, data, pending);
		}

		public void CancelAsync()
		{
			pending?.Cancel();
		}

		async void Send(Uri address, string method, string data, CancellationTokenSource cancel)
		{
			string result = null;
			Exception error = null;
			try
			{
				var request = new HttpRequestMessage(new HttpMethod(method), address)
				{
					Content = new StringContent(data, Encoding.UTF8, "application/x-www-form-urlencoded"),
				};
				HttpResponseMessage response = await http.SendAsync(request, cancel.Token);
				result = await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync(cancel.Token);
			}
			catch (Exception e)
			{
				error = e;
			}
			Deployment.Current.Dispatcher.BeginInvoke(() =>
			{
				bool cancelled = cancel.IsCancellationRequested;
				pending = null;
				UploadStringCompleted?.Invoke(this, new UploadStringCompletedEventArgs(cancelled ? null : result, cancelled ? null : error, cancelled));
			});
		}
	}
}

namespace System.Windows.Ink
{
	internal class Placeholder
	{
	}
}

namespace System.Windows.Documents
{
	internal class Placeholder
	{
	}
}
