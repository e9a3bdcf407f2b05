/*
 * Detail tab of the alliance window, showing the alliance held in AllianceWindow.viewing: name,
 * rating, the player's relation to it, news and domination progress. Refresh fills the static
 * parts, and Update redraws the countdown, victory points and progress bar each frame. Join and
 * leave buttons send requests behind a loading window and react to the server's answer.
 */
using UnityEngine;
using Client;
using Client.Data;
using Util;
using UI;
using System.Collections.Generic;

namespace Windows
{
	public class AllianceDetailView : SubWindow
	{
		public TextMesh nameText;
		public TextMesh ratingText;
		public TextMesh informationText; 
		public TextMesh dominationText;
		public CountDownText dominationCountdown;
		
		public InputElement joinButton;
		public InputElement leaveButton;
	
		public GeekSprite victoryProgress;

		public ScrollArea miniNewsArea;
		public TextMesh miniNewsText;

		private void OnEnable()
		{
			joinButton.inputAction += HandleJoinButtonAction;
			leaveButton.inputAction += HandleLeaveButtonAction;
		}

		private void OnDisable()
		{
			joinButton.inputAction -= HandleJoinButtonAction;
			leaveButton.inputAction -= HandleLeaveButtonAction;
		}

		public override void Refresh ()
		{
			base.Refresh ();
			
			nameText.text = AllianceWindow.viewing.name;
			ratingText.text = AllianceWindow.viewing.rank.currentRating.ThousandSeperate();

			// The player's relation picks the message: in no alliance, in a different one, or in
			// this one, where the member entry matching the player's username tells a pending
			// application from full membership.
			if (!ClientManager.client.IsInAlliance)
			{
				informationText.text = ("You are not in an alliance.\nJoin " + nameText.text + "?").SetOrange();
			}
			else if (ClientManager.client.alliance._id != AllianceWindow.viewing._id)
			{
				informationText.text = ("You are currently in an Alliance.\nYou must leave " + ClientManager.client.alliance.name + " before you can join this one.").Wrap(35).SetOrange();
			}
			else if (ClientManager.client.alliance._id == AllianceWindow.viewing._id)
			{
				foreach(KeyValuePair<string, AllianceMember> item in AllianceWindow.viewing.members)
				{
					if(item.Key == ClientManager.client.Username)
					{
						if(item.Value.status == "pending")
						{
							informationText.text = ("You have applied to join " + AllianceWindow.viewing.name + "\nThe application is pending.").Wrap(35).SetOrange();
						}
						else
						{
							informationText.text = "You are a member of " + AllianceWindow.viewing.name;
						}
					}
				}
			}
			else
			{
				informationText.text = string.Empty;
			}
			
			// Join shows only for players outside every alliance who view a non-ephemeral
			// alliance; leave shows only while viewing the player's own alliance.
			joinButton.gameObject.SetActive(!ClientManager.client.IsInAlliance && !AllianceWindow.viewing.IsEphemeral());
			leaveButton.gameObject.SetActive(ClientManager.client.IsInAlliance && ClientManager.client.alliance._id == AllianceWindow.viewing._id);

			string news = string.Empty;
			// Each news item is wrapped to 30 characters and the items are joined with newlines,
			// with no newline before the first.
			AllianceWindow.viewing.news.ForEach(item => 
			{
				news += (string.IsNullOrEmpty(news) ? string.Empty : "\n") + item.Wrap(30);
			});
			
			miniNewsText.text = news;
			
			Vector3 min, max;
			
			// The text's lower bound sets the scroll content height, and the extents' y is set to
			// minus that height.
			QuadData.Bounds(miniNewsText.transform, out min, out max);
			
			miniNewsArea.contentExtents.height = Mathf.Abs(min.y);
			miniNewsArea.contentExtents.y = -miniNewsArea.contentExtents.height;
		}
		
		private void Update()
		{
			dominationCountdown.CountTo((float)AllianceWindow.viewing.SecondsUntilVictoryLost());
			// Victory points are shown against ten per entry in the victory list, so three entries
			// give a target of 30.
			dominationText.text = AllianceWindow.viewing.victoryPoints + "/" + AllianceWindow.viewing.victory.Count * 10;
			// Domination() is used directly as the bar's x scale.
			victoryProgress.transform.localScale = new Vector3(AllianceWindow.viewing.Domination(), 1, 1);
		}
		
		private void HandleLeaveButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.CLICK)
			{
				return;
			}
			
			// Leaving is sent only for the player's own alliance; on success the view closes and
			// the planet view opens, and on error the server's message stays in the loading
			// window.
			if (ClientManager.client.IsInAlliance && ClientManager.client.alliance._id == AllianceWindow.viewing._id)
			{
				LoadingWindow.Show("Leaving..", () => 
				{
					ClientManager.client.Send<AllianceLeaveRequest> (new AllianceLeaveRequest (), (request, result) => 
					{
						if (result.error == null)
						{
							LoadingWindow.Hide();
							GameWindow.gameWindow.CloseView ();
							GameWindow.gameWindow.ShowPlanetView ();
							
							// The cached alliance is removed only after the server confirms the
							// leave; the cache is keyed by name.
							CacheManager.RemoveAlliance(AllianceWindow.viewing.name);
						}
						else LoadingWindow.SetCloseMessage(result.error.desc);
					});
				});
			}
		}

		private void HandleJoinButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.CLICK)
			{
				return;
			}
			
			if (!ClientManager.client.IsInAlliance)
			{
				LoadingWindow.Show("Joining..", () => 
    			{
					ClientManager.client.Send<AllianceJoinRequest> (new AllianceJoinRequest (AllianceWindow.viewing.name), (request, result) => 
					{
						// Refreshes whether or not the join succeeded; an error stays on the
						// loading window.
						WindowManager.defaultManager.getWindowOfType<AllianceWindow>().Refresh();

						if (result.error == null)
							LoadingWindow.Hide();
						else LoadingWindow.SetCloseMessage(result.error.desc);
					});

				});
			}
		}
	}
}
