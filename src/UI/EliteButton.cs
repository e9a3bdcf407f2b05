/*
 * Opens the elite shop window when the attached InputElement reports a click, ignoring other
 * actions and input not treated as a click.
 */
using UnityEngine;
using Client;
using Windows;

namespace UI
{
	[RequireComponent(typeof(BoxCollider))]
	[RequireComponent(typeof(InputElement))]
	public class EliteButton : MonoBehaviour 
	{
		public InputElement input
		{
			get
			{
				return GetComponent<InputElement>();
			}
		}

		void OnEnable()
		{
			input.inputAction += HandleInputAction;
		}
		
		void OnDisable()
		{
			input.inputAction -= HandleInputAction;
		}

		void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.Click || !input.IsConsideredClick())
				return;

			GameWindow.gameWindow.ShowShopEliteWindow();
		}
	}
}
