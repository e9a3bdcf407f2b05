/*
 * Alliance window with detail and members tabs, both reading the static viewing field, which holds
 * the alliance on show. LoadAlliance sets it and opens the detail tab; while the window is
 * enabled, alliance updates from the client replace it with the client's own alliance when they
 * share an id, then refresh the pending-member badge.
 */
using Client;
using Client.Data;
using UnityEngine;
using Util;

namespace Windows
{
	public class AllianceWindow : BaseWindow
	{
		/// <summary>
		/// Static and shared with the tab views, so it outlives any window instance and starts as
		/// an empty Alliance.
		/// </summary>
		public static Alliance viewing = new Alliance();
		
		public AllianceMembersView membersView;
		public AllianceDetailView detailView;
		public MainNavTab navTab;

		public InputElement detailButton;
		public InputElement membersButton;

		public NotificationIcon pendingMemberIcon;

		protected override void Start ()
		{
			base.Start ();
			// The detail tab is shown first when the window starts.
			ShowDetailView();
		}

		protected override void OnEnable ()
		{
			base.OnEnable ();
			detailButton.inputAction += HandleDetailButtonAction;
			membersButton.inputAction += HandleMembersButtonAction;

			ClientManager.client.OnAllianceUpdated += HandleOnAllianceUpdated;
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();
			detailButton.inputAction -= HandleDetailButtonAction;
			membersButton.inputAction -= HandleMembersButtonAction;

			ClientManager.client.OnAllianceUpdated -= HandleOnAllianceUpdated;
		}

		public override void Refresh ()
		{
			base.Refresh ();
			pendingMemberIcon.SetCount(viewing != null ? viewing.pendingMembers : 0);
		}

		private void HandleMembersButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.CLICK || !input.IsConsideredClick())
			{
				return;
			}
			
			ShowMembersView();
		}

		private void HandleDetailButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.CLICK || !input.IsConsideredClick())
			{
				return;
			}
			
			ShowDetailView();
		}

		private void HandleOnAllianceUpdated ()
		{

			// Only the player's own alliance is swapped for the client's fresh copy; another
			// viewed alliance keeps its object, but the window still refreshes.
			if (viewing != null && ClientManager.client.IsInAlliance && ClientManager.client.alliance._id == viewing._id)
			{
				viewing = ClientManager.client.alliance;
			}
			
			Refresh();
		}

		public void LoadAlliance (Alliance alliance)
		{
			viewing = alliance;
			
			ShowDetailView();

			Refresh ();
		}
		public void ShowMembersView ()
		{
			views.View (membersView);
			navTab.MoveTo (membersButton.transform);
		}
		
		public void ShowDetailView ()
		{
			views.View (detailView);
			navTab.MoveTo (detailButton.transform);
		}
	}
}
