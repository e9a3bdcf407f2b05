using UnityEngine;

/// <summary>
/// Base of every window. On Start it opens itself in the default WindowManager, creating the
/// manager where the first scene would have held it; Close takes it out and destroys it.
/// </summary>
public class Window : MonoBehaviour {
	/// <summary>
	/// A window of any type but none closes the open windows of its type when it opens.
	/// </summary>
	public enum Type {
		none
	}

	public Type windowType = Type.none;

	public WindowManager myManager { get; private set; }

	protected virtual void Start() {
		if (WindowManager.defaultManager == null) {
			new GameObject("WindowManager").AddComponent<WindowManager>();
		}
		myManager = WindowManager.defaultManager;
		myManager.openWindow(this);
	}

	/// <summary>
	/// A window that is not on its manager's list (closed before its Start, or already closed)
	/// only goes away.
	/// </summary>
	public virtual void Close() {
		if (myManager != null && myManager.windows.Contains(this)) {
			myManager.closeWindow(this);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Called once this window has joined its manager's list.
	/// </summary>
	public virtual void onOpen() {
	}

	/// <summary>
	/// Called on every open window, this one included, when a window opens.
	/// </summary>
	public virtual void onWindowLoaded(Window window) {
	}

	/// <summary>
	/// Called when the manager takes this window off its list.
	/// </summary>
	public virtual void OnClose() {
	}

	public void LoadWindow<T>(string scene, WindowManager.onWindowLoadComplete<T> onLoaded) where T : Window {
		myManager.LoadWindow<T>(scene, onLoaded);
	}
}
