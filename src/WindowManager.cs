/*
 * Tracks open windows in a list, replaces an open window of the same type when a new one opens,
 * and loads scenes that contain windows, handing back the requested window type once it registers.
 * loadingCount counts scene loads in progress and drives isLoading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindowManager : StaticScript
{
    public delegate void onWindowLoadComplete<T>(T newWindow) where T : Window;
	
	public static WindowManager defaultManager = null;
	
	private int loadingCount = 0;

	public bool isLoading
	{
		get{return loadingCount>0;}
	}
	
	protected override void Awake()
	{
		base.Awake();
		// Only the first instance to wake becomes defaultManager.
		if(defaultManager == null)
		{
			defaultManager = this;
		}
	}

	
	public List<Window> windows = new List<Window>();
	
	public void Update ()
	{
		
	}
	
	public T getWindowOfType<T>() where T : Window
	{
		foreach (Window window in windows)
		{
			// IsAssignableFrom also matches subclasses, and the first match in list order wins.
			if(window.GetType().Equals(typeof(T)) || typeof(T).IsAssignableFrom(window.GetType()))
			{
				return window as T;
			}
		}
		return null;
	}

	public void openWindow(Window newWindow)
	{
		if(!hasWindow(newWindow))
		{
			// Closes every open window of the same type, one at a time, because safeCloseWindow
			// stops after its first match; windows of type none skip this.
			if(newWindow.windowType != Window.Type.none)
			while(safeCloseWindow(newWindow))
			{}
			
			windows.Add(newWindow);
			// Every window, including the new one, is told about the load before onOpen runs.
			foreach(Window window in windows)
			{
				window.onWindowLoaded(newWindow);
			}
		
			newWindow.onOpen();
		}
	}

	public void HardLoadWindow<T>(string window,onWindowLoadComplete<T> onloaded) where T : Window
	{
		loadingCount += 1;
		StartCoroutine(HardLoadWindowAsync(window,onloaded));
	}

	IEnumerator HardLoadWindowAsync<T>(string window,onWindowLoadComplete<T> onloaded) where T : Window
	{
		yield return new WaitForEndOfFrame();
		// Closes windows from a copy so the loop is unaffected if Close changes windows.
		var all = new List<Window>();
		all.AddRange(windows);
		all.ForEach(obj => obj.Close());
		Application.LoadLevel(window);
		loadingCount -= 1;
		if(onloaded != null)
		{
			var loaded = getWindowOfType<T>();
			// Polls every 0.02 seconds and keeps waiting until a window of type T has been added
			// to the list.
			while(loaded == null)
			{
				loaded = getWindowOfType<T>();
				yield return new WaitForSeconds(0.02f);
			}
			onloaded(loaded);
		}
	}

	public void LoadWindow<T>(string window,onWindowLoadComplete<T> onloaded) where T : Window
	{
		loadingCount += 1;
		StartCoroutine(LoadWindowAsync(window,onloaded));
	}

	IEnumerator LoadWindowAsync<T>(string window,onWindowLoadComplete<T> onloaded) where T : Window
	{
		yield return new WaitForEndOfFrame();
		yield return Application.LoadLevelAdditiveAsync(window);
		loadingCount -= 1;
		if(onloaded != null)
		{
			var loaded = getWindowOfType<T>();
			while(loaded == null)
			{
				loaded = getWindowOfType<T>();
				yield return new WaitForSeconds(0.02f);
			}
			onloaded(loaded);
		}
	}
	
	private bool safeCloseWindow(Window newWindow)
	{
		foreach(Window window in windows)
		{
			if(window.windowType == newWindow.windowType)
			{
				closeWindow(window);
				return true;
			}
		}
		return false;
	}
	
	public void closeWindow(Window targetWindow)
	{
		windows.Remove(targetWindow);
		targetWindow.OnClose();
	}
	
	private bool hasWindow(Window newWindow)
	{
		foreach(Window window in windows)
		{
			if(window == newWindow)
			{
				return true;
			}
		}
		return false;
	}
}
