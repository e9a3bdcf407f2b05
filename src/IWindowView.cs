/// <summary>
/// Contract for a window view that can be shown and hidden.
/// </summary>
public interface IWindowView
{
	void Show();
	void Hide();
}
