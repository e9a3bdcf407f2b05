/*
 * Profile settings view that submits a new password, email and contact choice, and can reset the
 * tutorial. A submit sends the change request behind a loading window and, at the same time, posts
 * the email and contact choice to a mailing list service.
 */
using UnityEngine;
using Client;

namespace Windows
{
    public class MyProfileSettingsView : SubWindow
    {
        public TextInputElement password;
        public TextInputElement email;
        public TickBox contact;
        public InputElement submitButton;
        public InputElement resetTutorialButton;

        private void OnEnable()
        {
            submitButton.inputAction += HandleSubmitButtonAction;
            resetTutorialButton.inputAction += HandleTutorialButtonAction;
        }

        void HandleTutorialButtonAction(InputElement element, InputElement.InputAction action, IInput input)
        {
            // This parses as (action == CLICK) == false, so the handler goes on only for a click
            // that the input also counts as a click.
            if(action == InputElement.InputAction.CLICK == false || input.IsConsideredClick() == false) return;
            TutorialWindow.ResetTutorial();
        }

        private void OnDisable()
        {
            submitButton.inputAction -= HandleSubmitButtonAction;
            resetTutorialButton.inputAction -= HandleTutorialButtonAction;
        }

        void HandleSubmitButtonAction(InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action == InputElement.InputAction.CLICK == false
                || input.IsConsideredClick() == false) return;

            // Both fields must pass validation, or nothing is sent.
            if(password.Validate() == false || email.Validate() == false) return;

            // The request is sent from inside the loading window's callback; the close message
            // shows success or the server's error text.
            LoadingWindow.Show("Updating..", delegate() {
                ClientManager.client.Send(new ChangePasswordRequest(password.GetText(), email.GetText(), contact.selected), delegate(ChangePasswordRequest request, AuthWWW.Result result) {
                    if(result.error == null) {
                        LoadingWindow.SetCloseMessage("Updated!");
                        Rawplot.FindAndTrack("SavePassword");
                    } else {
                        LoadingWindow.SetCloseMessage(result.error.desc);
                    }
                });
            });

            // submit request to be added to mailing list
            AuthWWW mailingListRequest = new AuthWWW("http://mailinglist.example/email/", GameSettings.instance.buildSettings.projectKey);
            mailingListRequest.form.Add("email", email.GetText());
            mailingListRequest.form.Add("contact", contact.selected);
            mailingListRequest.form.Add("username", ClientManager.client.Username);
            // This is sent as soon as the change request is queued, without waiting for its
            // result, and the response is ignored.
            mailingListRequest.Send(delegate(AuthWWW.Result result) {
                
            });
        }
    }
}
