using UnityEngine;

/// <summary>
/// The fields of the form that AuthWWW posts.
/// </summary>
public class AuthWWWForm {
	private readonly WWWForm form;

	public AuthWWWForm(WWWForm form) {
		this.form = form;
	}

	public void Add(string key, string value) {
		form.AddField(key, value ?? "");
	}

	public void Add(string key, int value) {
		form.AddField(key, value);
	}

	/// <summary>
	/// Booleans go as 1 or 0.
	/// </summary>
	public void Add(string key, bool value) {
		form.AddField(key, value ? 1 : 0);
	}

	public void AddAuthKey(string key) {
		form.AddField("key", key ?? "");
	}
}
