/*
 * Base for windows that hide by disabling themselves, their cameras, input handlers and lights and
 * sliding out along x, and restore all of it on Show. While enabled a window listens for outpost
 * updates and refreshes. Disabling drops those listeners, so Show refreshes again to catch up.
 */
using UnityEngine;
using Client;

namespace Windows
{
	public class BaseWindow : Window
	{
		public InputElement closeButton;
		public InputElement helpButton;
		
		public Camera[] cameras = null;
		public CameraInputHandler[] handlers = null;
		
		public Light[] lights = null;

		/// <summary>
		/// Shared by all windows; each Start adds 300, so windows get distinct offsets of 300, 600,
		/// 900 and so on in the order they start.
		/// </summary>
		static float shift = 0;
		float myShift;
		
		protected ViewController views = new ViewController();
		
		protected virtual void OnEnable()
		{
			closeButton.inputAction+=HandleCloseButtonAction;	
			if(helpButton != null)
				helpButton.inputAction+=HandleHelpButtonAction;
			ClientManager.client.OnOutpostUpdated+=HandleOnOutpostUpdated;
		}
		
		protected virtual void OnDisable()
		{
			closeButton.inputAction-=HandleCloseButtonAction;
			if(helpButton != null)
				helpButton.inputAction-=HandleHelpButtonAction;
			ClientManager.client.OnOutpostUpdated-=HandleOnOutpostUpdated;		

		}
		
		void HandleOnOutpostUpdated ()
		{
			Refresh();
		}
		
		void HandleHelpButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(input.IsConsideredClick() == false || action != InputElement.InputAction.StopInput)
				return;
		}
		
		void HandleCloseButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.StopInput)
				return;
			CloseButtonPressed();
		}
		
		protected override void Start ()
		{
			base.Start ();
			
			// Passing true also collects components on inactive children.
			cameras = GetComponentsInChildren<Camera>(true);
			handlers = GetComponentsInChildren<CameraInputHandler>(true);
			
			lights = GetComponentsInChildren<Light>(true);
			
			
			shift += 300;
			
			myShift = shift;
			
			Refresh();
		}
		
		public virtual void Refresh()
		{
			views.Refresh();
		}
		
		public void Hide()
		{
			if(enabled == false)
				return;
			// Setting enabled to false triggers OnDisable, which detaches the button and outpost
			// listeners until Show enables the window again.
			enabled = false;
			
			foreach(Camera cam in cameras)
			{
				cam.enabled = false;
				
			}
			
			foreach(CameraInputHandler handler in handlers)
			{
				handler.enabled = false;
				handler.ClearInputs();
			}
			
			foreach(Light light in lights)
			{
				light.enabled = false;
			}
			
			// Moves the window by its own offset; the enabled guards keep Hide and Show paired, so
			// the shift is never applied twice in a row.
			transform.position += new Vector3(myShift,0,0);
			views.Hide();
		}
		
		public void Show()
		{
			if(enabled)
				return;
			
			enabled = true;
			
			foreach(Camera cam in cameras)
			{
				cam.enabled = true;
				
			}
			
			foreach(CameraInputHandler handler in handlers)
			{
				handler.enabled = true;
			}
			
			foreach(Light light in lights)
			{
				light.enabled = true;
			}
			
			transform.position -= new Vector3(myShift,0,0);
			views.Show();
			// Refresh after the views are shown, because outpost updates arriving while hidden
			// were not received.
			Refresh ();
		}
		
		protected virtual void CloseButtonPressed()
		{
			myManager.getWindowOfType<GameWindow>().CloseView();
		}
	}
}
