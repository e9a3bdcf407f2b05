/*
 * Event window with two tabs, info and leaderboard, plus a countdown to the event's end. The tab
 * buttons move the nav marker to the pressed button and show the matching subview. Start opens the
 * info tab first. Update rewrites the countdown every frame from the event details, and does
 * nothing until those details are loaded.
 */
using UnityEngine;
using Client;
using Client.Data;
using System;

namespace Windows
{
    public class EventWindow : BaseWindow
    {

        public MainNavTab navTab;

        public InputElement infoButton;

        public InputElement leaderboardButton;

        public EventLeaderboardView leaderboardView;

        public EventInfoView infoView;

        public TextMesh timeLeft;

        public override void Refresh ()
        {
            base.Refresh ();
        }


        void Update()
        {
            var eventInfo = EventsManager.GetEventDetails();

            // Until details arrive, the countdown keeps whatever text it last had.
            if(eventInfo == null)
                return;


            // Measured against the server-adjusted UTC time, not the local clock, so every player
            // sees the same end time. Clamped to zero so a past end date shows zero.
            var remaining = TimeSpan.FromSeconds(Math.Max(0, Client.ClientManager.client.SecondsUntil(eventInfo.currentEvent.endDate)));

            // Whole hours, days included, then the Minutes and Seconds components. Example: 1 day
            // 2 h 5 m left shows "26h:05m:00s".
            var timeString = ((int)remaining.TotalHours).ToString().ZeroPadLeft(2) + "h" + SpaceStringExtensions.SetBlack(":");
            // Minutes and Seconds are the components within the hour, not totals, so each stays
            // below 60.
            timeString += remaining.Minutes.ToString().ZeroPadLeft(2) + "m" + SpaceStringExtensions.SetBlack(":");
            timeString += remaining.Seconds.ToString().ZeroPadLeft(2) + "s";

            timeLeft.text = timeString;
        }

        protected override void Start()
        {
            base.Start();
            // Opens on the info tab, so the nav marker and the visible subview agree from the
            // start.
            ShowInfoView();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            infoButton.inputAction += HandleInfoButtonAction;
            leaderboardButton.inputAction += HandleLeaderboardButtonAction;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            infoButton.inputAction -= HandleInfoButtonAction;
            leaderboardButton.inputAction -= HandleLeaderboardButtonAction;
        }

        void HandleLeaderboardButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Release)
                return;
            ShowLeaderboardView();
        }

        void HandleInfoButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Release)
                return;
            ShowInfoView();
        }

        void ShowInfoView()
        {
            // The marker moves before the view switch. Both tab methods follow the same order.
            navTab.MoveTo(infoButton.transform);            
            views.View(this.infoView);
        }

        void ShowLeaderboardView()
        {
            navTab.MoveTo(leaderboardButton.transform);
            views.View(this.leaderboardView);
        }
    }
}
