using UnityEngine;

/// <summary>
/// A text field, shown in its TextMesh when it has one. Text set as a placeholder ("Username..")
/// stands in the field until other text is set, and does not pass Validate.
/// </summary>
public class TextInputElement : MonoBehaviour {
	public TextMesh textMesh;
	public string text = "";

	private string placeholder = "";

	public string GetText() {
		return text;
	}

	public void SetText(string t) {
		SetText(t, false);
	}

	public void SetText(string t, bool asPlaceholder) {
		text = t ?? "";
		if (asPlaceholder) {
			placeholder = text;
		}
		if (textMesh != null) {
			textMesh.text = text;
		}
	}

	/// <summary>
	/// Back to the placeholder.
	/// </summary>
	public void Reset() {
		SetText(placeholder);
	}

	/// <summary>
	/// True when the field holds more than spaces and is not showing its placeholder.
	/// </summary>
	public bool Validate() {
		return text.Trim().Length > 0 && text != placeholder;
	}
}
