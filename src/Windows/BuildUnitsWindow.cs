/*
 * A tabbed window that switches between build, inbound and outbound views. Each tab button shows
 * its view when pressed down and moves the tab marker under that button. The build tab shows the
 * build list when the outpost queue is empty and the in-progress view otherwise. Refresh updates
 * the badge counts and re-picks the build view unless the outbound view is showing.
 */
using UnityEngine;
using Client.Data;

namespace Windows {
	public class BuildUnitsWindow : BaseWindow {
		
		/* View side */
		public InputElement buildButton;
		public BuildView buildView;
		public BuildingView buildingView;
		public InputElement outboundButton;
		public OutboundView outboundView;
		public NotificationIcon outboundNotification;
		public InputElement incomingButton;
		public InboundView incomingView;
		public NotificationIcon incomingNotification;
		public MainNavTab tabDisplay;
		
		// Use this for initialization
		protected override void Start () {
			base.Start();
			// The window opens on the build tab.
			TryShowBuildView();
		}
		
		protected override void OnEnable () {
			base.OnEnable();
			// These subscriptions are mirrored in OnDisable, so re-enabling the window does not
			// add handlers twice.
			this.buildButton.inputAction += HandleBuildButtonAction;
			this.outboundButton.inputAction += HandleOutboundButtonAction;
			this.incomingButton.inputAction += HandleInboundButtonAction;
		}
		
		
		protected override void OnDisable () {
			base.OnDisable();
			this.buildButton.inputAction -= HandleBuildButtonAction;
			this.outboundButton.inputAction -= HandleOutboundButtonAction;
			this.incomingButton.inputAction -= HandleInboundButtonAction;
		}
		
		/// <summary>
		/// Reacts only to press-down, so a single press switches the view once.
		/// </summary>
		void HandleOutboundButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.Down) {
				return;
			}
			this.ShowOutboundView();
		}

		void HandleBuildButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.Down) {
				return;
			}
			this.TryShowBuildView();
		}

		void HandleInboundButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.Down) {
				return;
			}
			this.ShowIncomingView();

		}
		
		public override void Refresh () {
			base.Refresh();
			// The inbound badge shows the number of inbound entries.
			this.incomingNotification.SetCount(Client.ClientManager.client.outpost.inbound.Count);	
			// The outbound badge is 1 when any outbound entry exists and 0 otherwise.
			this.outboundNotification.SetCount(Client.ClientManager.client.outpost.outbound != null ? 1 : 0);
			// Refresh would otherwise pull the user off the outbound tab. It does switch the
			// incoming tab back to the build view.
			if (this.views.currentView != this.outboundView) {
				this.TryShowBuildView();
			}
		}

		public void ShowIncomingView () {
			this.views.View(this.incomingView);
			this.tabDisplay.MoveTo(this.incomingButton.transform);
		}
		public void ShowOutboundView () {
			this.views.View(this.outboundView);
			this.tabDisplay.MoveTo(this.outboundButton.transform);
		}

		/// <summary>
		/// Picks between the build list and the in-progress view from the outpost queue each time
		/// it runs, so the build tab follows queue changes.
		/// </summary>
		public void TryShowBuildView ()
		{
			if (Client.ClientManager.client.outpost.queue.Count == 0) {
				this.views.View(this.buildView);
			}
			else {
				this.views.View(this.buildingView);
			}
			this.tabDisplay.MoveTo(this.buildButton.transform);
		}        
	}
}
