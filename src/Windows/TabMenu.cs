/*
 * Keeps one tab of a row selected by moving it to z -1 and the rest to z 1, and reports the chosen
 * index through OnTabSelected. Tab 0 is selected in Start; any Click on a tab, without the
 * IsConsideredClick check, selects it.
 */
using UnityEngine;

namespace Windows
{
	public class TabMenu : MonoBehaviour 
	{
		public InputElement[] tabs;

		public event System.Action<int> OnTabSelected;

		void Start()
		{
			SwapTab(0);
		}
		
		void OnEnable()
		{
			foreach(var tab in tabs)
			{
				tab.inputAction += HandleTabButtonAction;
			}
		}
		
		void OnDisable()
		{
			foreach(var tab in tabs)
			{
				tab.inputAction -= HandleTabButtonAction;
			}
		}

		void HandleTabButtonAction(InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.Click)
				return;

			SwapTab(element);
		}
		
		public void SwapTab(int index)
		{
			SwapTab(tabs[index]);
		}

		void SwapTab(InputElement selected)
		{
			for(int i = 0; i < tabs.Length; i++)
			{
				var tab = tabs[i];

				tab.transform.localPosition = new Vector3(tab.transform.localPosition.x, tab.transform.localPosition.y, tab == selected ? -1f : 1f);
				
				// An element not in tabs raises no event but still moves every tab to z 1.
				if(selected == tab)
				{
					if(OnTabSelected != null)
						OnTabSelected(i);
				}
			}
		}
	}
}
