/// <summary>
/// A setting's text that falls back to defaultedValue when the settings leave it empty.
/// </summary>
public class DefaultedString {
	readonly string value;
	public string defaultedValue;

	public DefaultedString(string value) {
		this.value = value;
	}

	public static implicit operator string(DefaultedString s) {
		return string.IsNullOrEmpty(s.value) ? s.defaultedValue : s.value;
	}
}
