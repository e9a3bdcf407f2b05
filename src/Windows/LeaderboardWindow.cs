/*
 * A tabbed leaderboard window with league info, user leaderboard and alliance views. It moves the
 * tab marker with each switch. The user tab opens league info, and both league info and the user
 * leaderboard mark that tab. Other views reach a given page through ShowUserLeaderboard(page).
 */
using UnityEngine;

namespace Windows {
    public class LeaderboardWindow : BaseWindow {

        public InputElement allianceButton;
        public AllianceLeaderboardView allianceView;
        
        public InputElement userButton;
        public Leaderboard.UserLeaderboardView userView;

        public LeaguesInfoView infoView;

        public MainNavTab tabDisplay;

        protected override void Start() {
            base.Start();
            // Opens on league info.
            ShowLeagueInfo();
        }

        protected override void OnEnable() {
            base.OnEnable();
            userButton.inputAction += HandleUserButtonAction;
            allianceButton.inputAction += HandleAllianceButtonAction;
        }

        protected override void OnDisable() {
            base.OnDisable();
            userButton.inputAction -= HandleUserButtonAction;
            allianceButton.inputAction -= HandleAllianceButtonAction;
        }

        private void HandleAllianceButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
            // Acts only on the Start phase of an input that counts as a click.
            if (action != InputElement.InputAction.Start || !input.IsConsideredClick()) return;
            ShowAllianceLeaderboard();
        }

        private void HandleUserButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
            if (action != InputElement.InputAction.Start || !input.IsConsideredClick()) return;
            ShowLeagueInfo();
        }

        public void ShowAllianceLeaderboard() {
            views.View(allianceView);
            tabDisplay.MoveTo(allianceButton.transform);
        }

        public void ShowUserLeaderboard() {
            views.View(userView);
            tabDisplay.MoveTo(userButton.transform);
        }

        public void ShowUserLeaderboard(int page) {
            // The page is set before the view switches, so the view opens on it.
            userView.ShowPage(page);
            views.View(userView);
            tabDisplay.MoveTo(userButton.transform);
        }
        
        public void ShowLeagueInfo() {
            views.View(infoView);
            tabDisplay.MoveTo(userButton.transform);
        }

    }

}
