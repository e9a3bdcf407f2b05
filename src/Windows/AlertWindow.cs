/*
 * A modal alert window with one or two buttons, reused if already open and loaded otherwise. Show
 * disables global camera input and fills the window; a click reports the chosen button's label to
 * Alerts.CloseAlert, hides the window, re-enables camera input and then runs the matching
 * callback. The left callback pairs with the first (no) button, the right with the second (yes).
 */
using System;
using System.Collections.Generic;
using Client.Data;
using UnityEngine;
using Util;

namespace Windows
{
	public class AlertWindow : Window
	{
		public InputElement noButton;
		public InputElement yesButton;
		
		public TextMesh noButtonText;
		public TextMesh yesButtonText;
		public TextMesh messageText;

		private AlertDefinition definition;
		private Action buttonLeft;
		private Action buttonRight;
		
		public static bool Show(string message)
		{
			return Show(new AlertDefinition {
				body = message,
				buttons = new List<AlertButton> {
					new AlertButton { text = "Close" }
				}
			});
		}
		
		public static bool Show(AlertDefinition definition)
		{
			return Show(definition, null, null);
		}
		
		public static bool ShowYesNo(string message, Action buttonLeft, Action buttonRight)
		{
			return Show(new AlertDefinition {
				body = message,
				buttons = new List<AlertButton> {
					new AlertButton { text = "No" },
					new AlertButton { text = "Yes" }
				}
			}, buttonLeft, buttonRight);
		}
		
		/// <summary>
		/// Returns false without showing anything while the window manager is loading or when the
		/// definition has no buttons; callers such as the alert handler then close the alert
		/// themselves. True means the window was filled or its load was started.
		/// </summary>
		public static bool Show(AlertDefinition definition, Action buttonLeft, Action buttonRight)
		{
			if (WindowManager.defaultManager.isLoading)
			{
				return false;
			}
			
			if (definition.buttons.Count == 0)
			{
				return false;
			}

			// Camera input is disabled and pending inputs cleared before the window appears, so
			// input already under way does not reach the scene behind it.
			GlobalCameraInputHandler.SetEnabled(false);
			GlobalCameraInputHandler.FindAll(inputCamera => true).ForEach(inputCamera =>
			{
				inputCamera.ClearInputs();
			});
			
			AlertWindow window = WindowManager.defaultManager.getWindowOfType<AlertWindow>();
			
			if (window != null)
			{
				window.SetMessage(definition, buttonLeft, buttonRight);
			}
			else
			{
				// When no alert window exists it is loaded asynchronously and the message is set
				// in the load callback.
				WindowManager.defaultManager.LoadWindow<AlertWindow>("AlertWindow", loadedWindow =>
				{
					loadedWindow.SetMessage(definition, buttonLeft, buttonRight);
				});
			}
			
			return true;
		}
		
		private void SetMessage(AlertDefinition definition, Action buttonLeft, Action buttonRight)
		{
			// Replacing an alert that is still open closes the previous one with an empty answer,
			// so it is not left open.
			if (this.definition != null)
			{
				Alerts.CloseAlert(this.definition, string.Empty);
			}

			this.definition = definition;
			this.buttonLeft = buttonLeft;
			this.buttonRight = buttonRight;
			
			messageText.text = definition.body.Wrap(30);
			
			// With two buttons the yes button mirrors the no button's x position; with one, only
			// the yes button shows, centred and labelled with the first button's text.
			if (definition.buttons.Count > 1)
			{
				noButtonText.text = definition.buttons[0].text;
				yesButtonText.text = definition.buttons[1].text;
				
				noButton.gameObject.SetActive(true);
				yesButton.transform.localPosition = new Vector3(-noButton.transform.localPosition.x, yesButton.transform.localPosition.y, yesButton.transform.localPosition.z);
			}
			else
			{
				yesButtonText.text = definition.buttons[0].text;
				
				noButton.gameObject.SetActive(false);
				yesButton.transform.localPosition = new Vector3(0, yesButton.transform.localPosition.y, yesButton.transform.localPosition.z);
			}

			yesButton.gameObject.SetActive(true);
		}
		
		private void OnEnable()
		{
			noButton.inputAction += HandleButtonAction;
			yesButton.inputAction += HandleButtonAction;
		}
		
		private void HandleButtonAction(InputElement element, InputElement.InputAction action, IInput input)
		{
			if (action != InputElement.InputAction.CLICK)
			{
				return;
			}

			Action callback = null;
			
			if (element == noButton)
			{
				if(buttonLeft != null)
				{
					callback = buttonLeft;			
				}
				
				Alerts.CloseAlert(definition, noButtonText.text);
			}
			else if (element == yesButton)
			{
				if (buttonRight != null)
				{
					callback = buttonRight;
				}
				
				Alerts.CloseAlert(definition, yesButtonText.text);
			}
			else
			{
				Alerts.CloseAlert(definition, string.Empty);
			}
			
			// Hide re-enables camera input and closes the window; the callback runs last, after
			// the definition is cleared, so it can open a new alert without that alert closing
			// this one.
			Hide();
			
			enabled = false;
			definition = null;
			
			if(callback != null)
			{
				callback();
			}
		}
		
		private void OnDisable()
		{
			noButton.inputAction -= HandleButtonAction;
			yesButton.inputAction -= HandleButtonAction;
			
			// Callbacks are dropped on disable so they are not kept beyond the alert.
			buttonLeft = null;
			buttonRight = null;
		}

		private static void Hide()
		{
			GlobalCameraInputHandler.SetEnabled(true);
			
			AlertWindow window = WindowManager.defaultManager.getWindowOfType<AlertWindow>();
			
			if (window != null)
			{
				window.Close();
			}
		}
	}
}
