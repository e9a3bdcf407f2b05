/*
 * Collects a recipient, subject and message, then sends them to the server as one mail request.
 * All three fields are validated in order before anything is sent. The isSubmitting flag blocks
 * repeat sends until the server answers. A successful send resets the fields to their starting
 * texts.
 */
using UnityEngine;

namespace Windows.Comms
{
    public class SendMailForm : MonoBehaviour
    {

        public InputElement sendButton;

        public TextInputElement to;

        public TextInputElement subject;

        public TextInputElement message;

        bool isSubmitting;

        void OnEnable()
        {
            sendButton.inputAction += HandleSendButtonAction;
        }

        void OnDisable()
        {
            sendButton.inputAction -= HandleSendButtonAction;
        }

        void Awake()
        {
            // Fills the fields with their starting texts before the form is first used.
            ResetForm();
        }

        void ResetForm()
        {
            to.SetText("Username..", true);
            subject.SetText("Subject..", true);
            message.SetText("Message..", true);
        }

        void HandleSendButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Release)
                return;

            // Blocks a second send while a request is still waiting for its response.
            if(isSubmitting)
                return;

            if(!to.Validate())
                return;
            
            if(!subject.Validate())
                return;

            if(!message.Validate())
                return;
            // The texts are read now, before the loading window callback runs, so the request
            // carries what was entered at the time of the tap.
            var toText = to.GetText();
            var subjectText = subject.GetText();
            var messageText = message.GetText();

            isSubmitting = true;

            LoadingWindow.Show("Sending..", delegate {
                Client.ClientManager.client.Send<Client.MailSendRequest>(new Client.MailSendRequest(toText, subjectText, messageText), delegate(Client.MailSendRequest request, AuthWWW.Result result) {

                    // Cleared on every response, success or error, so the form can send again.
                    isSubmitting = false;

                    if(result.error != null)
                    {
                        LoadingWindow.SetCloseMessage(result.error.desc);
                    }else{
                        LoadingWindow.SetCloseMessage("Message sent!");
                        ResetForm();
                    }
                    
                });
            });

        }
    }
}
