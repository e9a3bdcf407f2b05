/*
 * Paginated members tab: Reload builds one row per member of the viewed alliance, reusing rows
 * from the base class where it can, and wires each row's buttons to a handler that sends kick or
 * approve requests and reloads the list on success.
 */
using UnityEngine;
using Client;
using Client.Data;


namespace Windows
{
	public class AllianceMembersView : PaginatedWindow
	{
		public GameObject memberPrefab;
		public ScrollArea scrollArea;
	
		private void Update () {
			// Pages are the member count over four, floored: 9 members give 2 pages, 3 members
			// give 0.
			maxPages = Mathf.FloorToInt (AllianceWindow.viewing.members.Count / 4f); 
		}
	
		public override void Refresh ()
		{
			base.Refresh ();

			Reload ();
		}

		protected override void Reload ()
		{
			base.Reload ();

			foreach (var item in AllianceWindow.viewing.members)
			{
				var member = item.Value;
				// The row ReuseItem returns is used when it is not null; otherwise the prefab is
				// instantiated.
				var instance = ReuseItem() ?? Instantiate(memberPrefab) as GameObject;
				var spawned = instance.GetComponent<AllianceMemberItem>();

				spawned.username.text = item.Key;
				spawned.status.text = item.Value.status == "admin" ? "Leader" : item.Value.status;
				spawned.rating.text = item.Value.rating.ThousandSeperate();

				// A reused item already has these handlers; removing them first keeps one each.
				spawned.OnLeftButtonAction -= HandleButtonAction;
				spawned.OnRightButtonAction -= HandleButtonAction;
				spawned.OnLeftButtonAction += HandleButtonAction;
				spawned.OnRightButtonAction += HandleButtonAction;

				// Row actions are enabled only when the player owns the viewed alliance.
				spawned.Set(member, AllianceWindow.viewing.owner == ClientManager.client.Username);

				instance.SetActive (true);
				AddItem(instance, -2.5f);

				// After each row the scroll content reaches 2.5 units below that row's position,
				// so after the loop it ends just past the last row.
				scrollArea.contentExtents.y = instance.transform.localPosition.y + -2.5f;
				scrollArea.contentExtents.height = Mathf.Abs(scrollArea.contentExtents.y);
			}
		}

		private void HandleButtonAction (AllianceMember member, string action)
		{
			// KICK and REJECT both send a kick request; any other label, here APPROVE, sends an
			// approve request.
			if (action == "KICK" || action == "REJECT")
			{
				LoadingWindow.Show(action == "KICK" ? "Kicking user" : "Rejecting user", () => 
				{
					ClientManager.client.Send<AllianceUserKickRequest> (new AllianceUserKickRequest (AllianceWindow.viewing.Get(member)), (request, result) => 
					{
						if (result.error == null)
						{
							LoadingWindow.Hide();
							Reload();
						}
						else
						{
							LoadingWindow.SetCloseMessage(result.error.desc);
						}
					});
				});
			}
			else
			{
				LoadingWindow.Show("Approving user", () => 
				{
					ClientManager.client.Send<AllianceUserApproveRequest> (new AllianceUserApproveRequest (AllianceWindow.viewing.Get(member)), (request, result) => 
					{
						if (result.error == null)
						{
							LoadingWindow.Hide();
							Reload();
						}
						else
						{
							LoadingWindow.SetCloseMessage(result.error.desc);
						}
					});
				});
			}
		}
	}
}
