/*
 * Window for creating an alliance from a typed name. A create request goes out only when the name
 * validates and no loading is already in progress. On success the window closes and the region
 * view opens for the player's alliance. Refresh does the same as soon as the player is found to be
 * in an alliance.
 */
using UnityEngine;
using Client;
using Windows;

namespace Windows
{
    public class CreateAllianceWindow : BaseWindow
    {
        public TextInputElement nameInput;

        public InputElement createButton;

        protected override void OnEnable()
        {
            base.OnEnable();
            createButton.inputAction += HandleCreateButtonAction;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            createButton.inputAction -= HandleCreateButtonAction;
        }

        void HandleCreateButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Release)
                return;

            if(!nameInput.Validate())
                return;

            // Using the loading window's presence as the busy check keeps a second create request
            // from starting while one is open.
            if(WindowManager.defaultManager.getWindowOfType<LoadingWindow>() != null || WindowManager.defaultManager.isLoading)
                return;

            LoadingWindow.Show("Creating... ", delegate {
                Client.ClientManager.client.Send<Client.AllianceCreateRequest>(new Client.AllianceCreateRequest(nameInput.GetText()), delegate(AllianceCreateRequest request, AuthWWW.Result result) {
                    
                    if(result.error == null)
                    {
                        // The loading window is hidden before this window closes and the region
                        // view opens, so none of them is left over the new view.
                        LoadingWindow.Hide();
                        CloseButtonPressed();
                        GameWindow.gameWindow.ShowRegionView(Client.ClientManager.client.alliance);
                    }else{
                        // On an error the window stays open so the name can be changed and sent
                        // again.
                        LoadingWindow.SetCloseMessage(result.error.desc);
                    }

                });
            });
        }

        public override void Refresh ()
        {
            base.Refresh ();
            if(Client.ClientManager.client.IsInAlliance)
            {
                //If you are now in an alliance close this window!
                CloseButtonPressed();
                GameWindow.gameWindow.ShowRegionView(Client.ClientManager.client.alliance);
            }
        }
    }
}
