/*
 * One row in the alliance member list. Set stores the member and configures up to two moderation
 * buttons from the member's status; clicks raise the left or right event with the member and the
 * button's current label, which listeners use to tell the actions apart.
 */
using System;
using Client;
using Client.Data;
using UnityEngine;


namespace Windows
{
	public class AllianceMemberItem : MonoBehaviour
	{
		public event Action<AllianceMember, string> OnLeftButtonAction;
		public event Action<AllianceMember, string> OnRightButtonAction;
		
		private AllianceMember member;

		public TextMesh username;
		public TextMesh status;
		public TextMesh rating;
		
		public InputElement leftButton;
		public InputElement rightButton;

		public TextMesh leftText;
		public TextMesh rightText;
		
		private void OnEnable ()
		{
			leftButton.inputAction += HandleModButtonAction;
			rightButton.inputAction += HandleModButtonAction;
		}
		
		private void OnDisable ()
		{
			leftButton.inputAction -= HandleModButtonAction;
			rightButton.inputAction -= HandleModButtonAction;
		}

		public void Set (AllianceMember member, bool enableActions)
		{
			this.member = member;
			
			// Admins, and every row when actions are disabled, show no buttons; members get one
			// KICK button; pending members get APPROVE and REJECT. Any other status leaves the
			// buttons as they were, which matters when a row is reused.
			if (!enableActions || member.status == "admin")
			{
				leftButton.gameObject.SetActive (false);
				rightButton.gameObject.SetActive (false);
			}
			else if (member.status == "member")
			{
				rightButton.gameObject.SetActive (false);
				
				leftButton.transform.localPosition = leftButton.transform.localPosition.SetX (1.764488f);
				leftButton.gameObject.SetActive (true);
				leftText.text = "KICK";
			}
			else if (member.status == "pending")
			{
				leftButton.transform.localPosition = leftButton.transform.localPosition.SetX (-1.109604f);
				leftButton.gameObject.SetActive (true);
				leftText.text = "APPROVE";
				
				rightButton.transform.localPosition = rightButton.transform.localPosition.SetX (3.685638f);
				rightButton.gameObject.SetActive (true);
				rightText.text = "REJECT";
			}
		}
		
		private void HandleModButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			// Both the button action and the input itself must count as a click before any event
			// is raised.
			if(action != InputElement.InputAction.CLICK || !input.IsConsideredClick())
			{
				return;
			}
			
			if (element == leftButton && OnLeftButtonAction != null)
			{
				// The label text is passed on as the action name, so changing KICK, APPROVE or
				// REJECT here also changes what listeners compare against.
				OnLeftButtonAction (member, leftText.text);
			}
			
			if (element == rightButton && OnRightButtonAction != null)
			{
				OnRightButtonAction (member, rightText.text);
			}
		}
	}
}
