/*
 * A profile window with a single settings tab. Start shows it, and the settings button shows it
 * again and moves the tab marker.
 */
namespace Windows {
    public class MyProfileWindow : BaseWindow {

        public MyProfileSettingsView settingsView;

        public MainNavTab tabDisplay;

        public InputElement settingsButton;

        protected override void Start() {
            base.Start();
            ViewSettings();
        }

        protected override void OnEnable() {
            base.OnEnable();
            settingsButton.inputAction += HandleSettingsButtonAction;
        }

        protected override void OnDisable() {
            base.OnDisable();
            settingsButton.inputAction -= HandleSettingsButtonAction;
        }

        void HandleSettingsButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
            // Responds to the Click phase, not Start.
            if(action != InputElement.InputAction.Click || !input.IsConsideredClick()) return;
            ViewSettings();
        }

        private void ViewSettings() {
            views.View(settingsView);
            tabDisplay.MoveTo(settingsButton.transform);
        }

    }

}
