/*
 * Displays one mail. ShowMail stores the item, fills in the subject, sender, local date and body
 * wrapped at 55, sizes the scroll area to the text and scrolls to the top. Reply swaps the game
 * window to CommsWindow, addressed to the sender with a "RE: " subject, and is hidden for NPC
 * senders.
 */
using System;
using UnityEngine;
using Client.Data;

namespace Windows{
	public class ViewMailWindow : BaseWindow {
		
		public TextMesh subjectText;
		public TextMesh fromText;
		public TextMesh dateText;
		public TextMesh bodyText;
		public InputElement replyButton;
		public InputElement reportButton;
		public ScrollArea scrollArea;

		
		Mail item;

		protected override void OnEnable ()
		{
			base.OnEnable ();
			replyButton.inputAction += HandleReplyButtonAction;
			reportButton.inputAction += HandleReportButtonAction;
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();
			replyButton.inputAction -= HandleReplyButtonAction;
			reportButton.inputAction -= HandleReportButtonAction;
		}

		void HandleReplyButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			// Ignored unless the input ends as a click and the window manager is not loading.
			if(!input.IsConsideredClick() || action != InputElement.InputAction.End || myManager.isLoading) return;
			GameWindow.gameWindow.SwapView<CommsWindow>("CommsWindow", delegate(CommsWindow newWindow) {
				newWindow.ShowMail(item.fromId, "RE: " + item.subject);
			});
		}

		void HandleReportButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(!input.IsConsideredClick() || action != InputElement.InputAction.End || myManager.isLoading) return;
		}

		void ReportUser(){
			if(myManager.isLoading) return;
			LoadingWindow.Show("Reporting..", delegate() {
				Client.ClientManager.client.Send(new Client.ReportUserRequest(item.fromId, item._id), delegate(Client.ReportUserRequest request, AuthWWW.Result result) {
					if(result.error != null){
						LoadingWindow.SetCloseMessage(result.error.desc);
					}
					else {
						LoadingWindow.Hide ();
					}
				});
			} );
		}

		public void ShowMail (Mail item) {
			this.item = item;

			subjectText.text = item.subject.SetOrange ();
			fromText.text = item.fromId.ToString();
			dateText.text = Client.ClientManager.client.ServerToLocal (item.dateAdded).Pretty ();
			bodyText.text = item.message.Wrap (55);

			replyButton.gameObject.SetActive(!Outpost.IsNPC(item.fromId));

			// Height grows by 0.55 per line beyond the first two, counting newlines in the raw
			// message rather than wrapped lines. A 5-line message adds 3 × 0.55 = 1.65.
			scrollArea.contentExtents.height = scrollArea.boundExtents.height
					+ Mathf.Max(0,(item.message.Split(new string[]{"\n"}, StringSplitOptions.None).Length - 2)) * 0.55f;
			
			// Setting y to minus the height places the content rectangle below its top edge.
			scrollArea.contentExtents.y = -scrollArea.contentExtents.height;

			scrollArea.ScrollToTop();

			reportButton.gameObject.SetActive(false);
		}
	}
}
