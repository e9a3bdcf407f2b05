using System.Globalization;
using UnityEngine;
using Windows;

/// <summary>
/// Does what the engine does when the game starts: loads the first scene, whose window is
/// InitWindow, then runs the frame loop, here for the seconds given (10 by default).
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10;
		new GameObject("InitWindow").AddComponent<InitWindow>();
		EngineLoop.RunUntil(() => false, seconds);
	}
}
