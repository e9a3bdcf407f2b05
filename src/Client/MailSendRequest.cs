/*
 * Sends one mail to a user through "game.mail.send", posting the recipient id, the message and the
 * subject. Nothing from the reply is read.
 */
using DravaRel;
using UnityEngine;
using Windows;

namespace Client
{
    public class MailSendRequest : LanmeLinRequest
	{
        string userId;
        string subject = string.Empty;
        string message = string.Empty;
        public MailSendRequest(string userId, string subject, string message)
        {
            this.userId = userId;
            this.subject = subject;
            this.message = message;
        }
        /// <summary>
        /// With this constructor, the recipient is null and the subject and message are empty
        /// strings when Populate runs, because all three are private and set nowhere else.
        /// </summary>
        public MailSendRequest()
        {
            
        }



        public override void OnResult(AuthWWW.Result result)
        {
        }

        public override string GetCommand() { return "game.mail.send"; }

        public override void Populate(AuthWWWForm form)
        {
            
            form.Add("toUser", userId);
            form.Add("message", message);
		    form.Add("subject", subject);

		}
	}
}
