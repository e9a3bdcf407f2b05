using System;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// The game's settings, read by Init from Resources/GameSettings.json, which ships inside the
/// game's assembly: "build" holds the build's ids and keys (a BuildPack), "definition" the rest
/// (GameSettingsDefinition).
/// </summary>
public class GameSettings {
	public static GameSettings instance { get; private set; }

	/// <summary>
	/// Raised each time Init has read the settings.
	/// </summary>
	public static event Action gameSettingsUpdated;

	public BuildPack buildSettings { get; private set; }
	public GameSettingsDefinition definition { get; private set; }

	/// <summary>
	/// The logged-in player's name; empty while logged out.
	/// </summary>
	public string userId {
		get { return Client.ClientManager.client != null && Client.ClientManager.client.isLoggedIn ? Client.ClientManager.client.Username : string.Empty; }
	}

	public static void Init() {
		JSONWrapper json;
		using (var reader = new StreamReader(typeof(GameSettings).Assembly.GetManifestResourceStream("GameSettings.json"))) {
			json = new JSONWrapper(reader.ReadToEnd());
		}
		var settings = new GameSettings();
		settings.buildSettings = JsonConvert.DeserializeObject<BuildPack>(json.Get<JSONWrapper>("build").ConvertToJSON());
		settings.definition = json.Get<GameSettingsDefinition>("definition");
		instance = settings;
		if (gameSettingsUpdated != null) {
			gameSettingsUpdated();
		}
	}
}
