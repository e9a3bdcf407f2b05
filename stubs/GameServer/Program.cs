// Runs the game server stand-in as a program: dotnet run --project stubs/GameServer -- PORT
using System;
using System.IO;
using System.Threading;

namespace GameServer {
	/// <summary>
	/// Listens on every host name at the port (http://+:PORT/), so it also answers requests sent to
	/// it as an HTTP proxy, with the replies folder beside the program. Runs until stopped.
	/// </summary>
	public static class Program {
		public static void Main(string[] args) {
			string prefix = "http://+:" + args[0] + "/";
			var server = new Server(prefix, Path.Combine(AppContext.BaseDirectory, "replies"));
			server.Start();
			Console.WriteLine("Game server stand-in listening on " + prefix);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
