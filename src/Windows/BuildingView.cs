/*
 * Shows the unit production queue: a model of the first queued type, a countdown until the whole
 * queue is done and the gold price to finish it now. Refresh swaps the model and restarts the
 * countdown, and Update reprices every frame. Speed-up and cancel both go through Send, which
 * wraps any request in the loading window.
 */
using System;
using UI;
using UnityEngine;
using Client.Data;
using Client;
using Client.Data.CodexData;

			
namespace Windows {
	public class BuildingView : SubWindow {
		public InputElement speedButton;
		public InputElement cancelButton;
		public CountDownText countDownText;
		public TextMesh goldCostText;
		public Transform modelContainer;
		GameObject model;

		void OnEnable() {
			speedButton.inputAction += HandleSpeedButtonAction;
			cancelButton.inputAction += HandleCancelButtonAction;
		}

		void OnDisable() {
			speedButton.inputAction -= HandleSpeedButtonAction;
			cancelButton.inputAction -= HandleCancelButtonAction;
		}

		void Update() {
			goldCostText.text = GoldSpeedCost().ThousandSeperate();
		}


		public override void Refresh () {
			base.Refresh ();
			if (model != null) { 
				// The old model is destroyed first so that refreshes don't pile up models.
				Destroy(model);
			}

			// An empty queue leaves no model on show.
			if (ClientManager.client.outpost.queue.Count > 0) {
				model = Instantiate(Resources.Load<GameObject>(ClientManager.client.outpost.queue[0].type.ToString())) as GameObject;
				model.transform.parent = modelContainer;
				model.transform.localPosition = Vector3.zero;
			}

			// The countdown covers the time left for the whole queue, not just its first entry.
			countDownText.CountTo(TimeLeft());
		}

		TimeSpan TimeLeft() {
			return TimeSpan.FromSeconds(ClientManager.client.outpost.BuildQueueTimeLeft());
		}

		int GoldSpeedCost() {
			// The gold price follows the same remaining time, so it drops as the queue advances.
			return Codex.instance.SpeedUpGold((float)TimeLeft().TotalSeconds);
		}

		void HandleSpeedButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.UP) { return; }
			SpeedUp();
		}

		void SpeedUp() {
			OutpostResourceCollection cost = new OutpostResourceCollection { gold = GoldSpeedCost() };
			if (ClientManager.client.outpost.resources < cost) {
				NotEnoughResourcesWindow.Show(cost, SpeedUp);
				return;
			}

			// Sent only once the gold check above passes.
			Send(new CreateCollectRequest(true));
		}

		/// <summary>
		/// Sends the request behind the loading window, which shows the error if there is one.
		/// </summary>
		void Send<R>(R r) where R : LanmeLinRequest {
			LoadingWindow.Show("Loading..", () => {
				ClientManager.client.Send<R>(r , (request, result) => {
					if (result.error == null) {
						LoadingWindow.Hide();
					} else {
						LoadingWindow.SetCloseMessage(result.error.desc);
					}
				});
			});
		}


		void HandleCancelButtonAction (InputElement element, InputElement.InputAction action, IInput input) {
			if (action != InputElement.InputAction.UP) { return; }
			// The queue is the Arms Factory's, which builds the units.
			Send(new CancelProductionRequest(Building.Type.ArmsFactory));
		}
	}
}
