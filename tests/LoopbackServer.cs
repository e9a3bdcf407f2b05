/*
 * Serves HTTP on loopback from a background thread. The constructor picks a free port, starts the
 * listener and then the serving loop. Each request's body is kept in lastForm and answered with
 * whatever status and body hold at that moment, so a test can change them between requests.
 * Dispose closes the listener, which makes GetContext throw, and the swallowed exception ends the
 * loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Test helper: answers each request on 127.0.0.1 with the status and body that the test sets,
/// keeping the last form it got.
/// </summary>
public class LoopbackServer : IDisposable {
	readonly HttpListener listener = new HttpListener();
	public readonly string url;
	public int status = 200;
	public string body = "{}";
	public string lastForm;

	public LoopbackServer() {
		url = "http://127.0.0.1:" + FreePort() + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	/// <summary>
	/// Binding port 0 lets the system choose an unused port. The socket is stopped before
	/// returning, so the caller can bind that port itself.
	/// </summary>
	public static int FreePort() {
		var socket = new TcpListener(IPAddress.Loopback, 0);
		socket.Start();
		int port = ((IPEndPoint)socket.LocalEndpoint).Port;
		socket.Stop();
		return port;
	}

	void Serve() {
		try {
			while (true) {
				var context = listener.GetContext();
				using (var reader = new System.IO.StreamReader(context.Request.InputStream)) lastForm = reader.ReadToEnd();
				var bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = status;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		} catch (Exception) {
		}
	}

	public void Dispose() {
		listener.Close();
	}
}
