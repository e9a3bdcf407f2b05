/*
 * Shows and hides the window by switching its GameObject's active state, and calls the overridable
 * Refresh hook after each show.
 */
using UnityEngine;

public class HierarchicalWindow : Window
{
	private HierarchicalWindow currentChild;
	
	private string path;

	public virtual void Show()
	{
		gameObject.SetActive(true);
		Refresh();
	}
	
	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public virtual void Refresh()
	{
	}
}
