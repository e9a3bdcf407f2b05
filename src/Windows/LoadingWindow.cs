/*
 * A modal loading overlay driven by static methods. Show returns false if a window is already
 * loading or an overlay exists. Otherwise it turns off camera input, clears pending inputs, loads
 * the window and runs the callback once it is up. SetCloseMessage changes the text and reveals the
 * close button, and Hide turns camera input back on and closes the overlay.
 */
using UnityEngine;

namespace Windows
{
    public class LoadingWindow : Window {
        public delegate void OnLoaded();

        public InputElement closeButton;
        public TextMesh messageText;

        public static bool Show(string message, OnLoaded onLoaded) {
            if(WindowManager.defaultManager.isLoading) {
                return false;
            }

            LoadingWindow win = WindowManager.defaultManager.getWindowOfType<LoadingWindow>();
            if (win != null) {
                return false;
            }

            GlobalCameraInputHandler.SetEnabled(false);

            // The predicate matches every handler, so all pending inputs are cleared.
            GlobalCameraInputHandler.FindAll((inputCamera) => true).ForEach((inputCamera) => inputCamera.ClearInputs());

            WindowManager.defaultManager.LoadWindow<LoadingWindow>("LoadingWindow", (window) => {
                window.messageText.text = message.Wrap(30);
                // Runs only after the window has loaded, not before Show returns.
                onLoaded();
            });
            return true;
        }
        public static bool Show(OnLoaded onLoaded) {
            return Show("Loading..", onLoaded);
        }

        void OnEnable() {
            closeButton.inputAction += HandleCloseButtonAction;
        }

        void Awake() {
            // The close button stays hidden until SetCloseMessage reveals it.
            closeButton.gameObject.SetActive(false);
        }

        void HandleCloseButtonAction(InputElement element, InputElement.InputAction action, IInput input) {
            if(action == InputElement.InputAction.Start) {
                // Closes on the Start phase without a click check.
                base.enabled = false;
                Hide();
            }
        }

        void OnDisable() {
            closeButton.inputAction -= HandleCloseButtonAction;
        }

        public static void SetCloseMessage(string message) {
            LoadingWindow win = WindowManager.defaultManager.getWindowOfType<LoadingWindow>();
            if (win == null) {
                return;
            }


            win.messageText.text = message.Wrap(30);
            win.closeButton.gameObject.SetActive(true);
        }

        public static void Hide() {
            // Camera input comes back even when no overlay is found.
            GlobalCameraInputHandler.SetEnabled(true);
            LoadingWindow win = WindowManager.defaultManager.getWindowOfType<LoadingWindow>();
            if (win != null) {
                win.Close();

            }
        }
    }

}
