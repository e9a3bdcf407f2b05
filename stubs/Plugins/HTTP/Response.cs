// Stands for UnityHTTP's HTTP.Response: a replacement of the UnityHTTP plugin's response over
// System.Net.Http, with only the members that AuthWWW uses.

namespace HTTP
{
	/// <summary>
	/// The reply to a Request: its HTTP status (any value, 4xx and 5xx included) and its body as text.
	/// </summary>
	public class Response
	{
		public int status { get; }
		public string Text { get; }

		public Response(int status, string text)
		{
			this.status = status;
			Text = text;
		}
	}
}
