using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Test helper: as the README's start does, the http_proxy setting points the client's own
/// address at the game server stand-in on this machine (port), before the first request goes out;
/// the tests' loopback servers are reached directly.
/// </summary>
public static class ProxySetting {
	public static readonly int port = LoopbackServer.FreePort();

	[ModuleInitializer]
	public static void Init() {
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1");
	}
}
