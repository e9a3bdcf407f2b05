/*
 * Hosts the comms screen with chat, mail and announcements views, showing one through views.View
 * and moving the tab highlight to its button. It opens on mail. Every frame it sets the mail badge
 * to the new-mail count and the announcements badge to 1 or 0. The ShowMail overloads with a
 * target let other windows open the send form prefilled with a recipient and an optional subject.
 */
using UnityEngine;
using Windows.Comms;
using Client;

namespace Windows
{
    public class CommsWindow : BaseWindow 
	{
		public InputElement chatButton;
		public ChatView chatView;
		
		public NotificationIcon mailCount;
		public InputElement mailButton;
		public MailView mailView;
		
		public NotificationIcon announcementCount;
		public InputElement	announcementsButton;
		public AnnouncementsView announcementsView;

		public MainNavTab tabDisplay;
		
		void Awake ()
		{

		}

		protected override void Start ()
		{
            base.Start();
            ShowMail();
		}

		void Update()
		{
			// Both badges are polled each frame, so they follow PlayerPrefs changes made by
			// MailView and AnnouncementsView without events.
			mailCount.SetCount(MailView.newMailCount);
		    announcementCount.SetCount(AnnouncementsView.HasNew ? 1 : 0);
		}

		protected override void OnEnable ()
		{
			base.OnEnable ();
			chatButton.inputAction += HandleChatButtonAction;
			mailButton.inputAction += HandleMailButtonAction;
			announcementsButton.inputAction += HandleAnnouncementsButtonAction;
		}
		
		
		protected override void OnDisable ()
		{
			base.OnDisable ();
		    chatButton.inputAction -= HandleChatButtonAction;
			mailButton.inputAction -= HandleMailButtonAction;
			announcementsButton.inputAction -= HandleAnnouncementsButtonAction;
		}
		
		void HandleChatButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			// Any Click switches the view; IsConsideredClick is not checked here.
			if(action != InputElement.InputAction.Click) return;
			ShowChat();
		}

		public void ShowChat()
		{
			views.View(chatView);
			tabDisplay.MoveTo(chatButton.transform);
		}
		
		
		void HandleMailButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.Click) return;
			ShowMail();
		}

		public void ShowMail()
		{
			views.View(mailView);
			tabDisplay.MoveTo(mailButton.transform);
		}

		public void ShowMail(string target)
		{
            ShowMail();
            // ShowMail runs first, so the mail view is displayed when its send tab is selected and
            // prefilled.
            mailView.ShowSendMail(target);
        }

        public void ShowMail(string target, string subject)
        {
            ShowMail();
            mailView.ShowSendMail(target, subject);
		}
		
		
		void HandleAnnouncementsButtonAction (InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.Click) return;
			ShowAnnouncements();
		}

		/// <summary>
		/// Private, unlike ShowChat and ShowMail; only the button handler opens announcements.
		/// </summary>
		void ShowAnnouncements()
		{
			views.View(announcementsView);
			tabDisplay.MoveTo(announcementsButton.transform);
		}
	}
}
