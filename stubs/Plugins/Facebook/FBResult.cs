// Stands for the Facebook SDK's FBResult: the reply to a call, its text and its error (null when
// none).
public class FBResult {
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error) {
		Text = text;
		Error = error;
	}
}
