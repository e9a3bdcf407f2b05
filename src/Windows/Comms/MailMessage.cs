/*
 * Shows one mail entry in the comms list and opens it when tapped. SetMail must run before the
 * first frame update, because Update reads the stored mail every frame. SetMail fills the texts,
 * picks the icon and restarts the icon's grow animation. Update rewrites the age text from the
 * server timestamp. A release on the view button opens either a battle report or the plain mail,
 * depending on whether the mail carries a report.
 */
using UnityEngine;
using System;

namespace Windows.Comms
{
    public class MailMessage : MonoBehaviour
    {
        Client.Data.Mail mail;

        public TextMesh usernameText;

        public TextMesh dateText;

        public TextMesh subjectText;

        public GeekSprite mailIcon;

        public InputElement viewButton;

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the handler attached only
            // while the row is active.
            viewButton.inputAction += HandleViewButtonAction;
        }

        void OnDisable()
        {
            viewButton.inputAction -= HandleViewButtonAction;
        }

        void HandleViewButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            // Presses and other actions are ignored, so the mail opens once per tap.
            if(action != InputElement.InputAction.Release)
                return;

            // A mail with a report opens the battle report view together with its battle pack. Any
            // other mail opens as a normal message.
            if(mail.report != null)
            {
                GameWindow.gameWindow.ShowBattleReport(mail.report, mail.battlePack);
            }else
                GameWindow.gameWindow.ShowMailItem(mail);
        }

        public void SetMail(Client.Data.Mail mail)
        {
            this.mail = mail;
            usernameText.text = mail.fromId;
            subjectText.text = mail.subject;

            // The icon starts at zero scale, and the tween below grows it to full size over 0.2
            // seconds.
            mailIcon.transform.localScale = Vector3.zero;

            var scaleTween = mailIcon.gameObject.GetComponent<DScaleTween>();
            // A tween left from an earlier SetMail is destroyed, so only the new one drives the
            // scale.
            if(scaleTween != null)
                GameObject.Destroy(scaleTween);

            scaleTween = mailIcon.gameObject.AddComponent<DScaleTween>();
            scaleTween.duration = 0.2f;
            scaleTween.scaleTo(Vector3.one);
            scaleTween.easing = DTween.Easing.EASEOUTSINE;

            // Fist icon when the report's victor is the current user, flag icon for any other
            // report, mail icon when there is no report. All three come from the same sprite
            // collection as the current sprite.
            if(mail.report != null)
            {
                if(mail.report.victor == Client.ClientManager.client.Username)
                {
                    mailIcon.SwapSprite(new GeekSpriteReference(mailIcon.sprite.collectionGUID, "UI_Icon_Fist"));
                }else{
                    mailIcon.SwapSprite(new GeekSpriteReference(mailIcon.sprite.collectionGUID, "UI_Icon_Flag"));                  
                }
            }else{

                mailIcon.SwapSprite(new GeekSpriteReference(mailIcon.sprite.collectionGUID, "UI_Game_Icon_Mail"));

            }
        }

        void Update()
        {
			
            // The stored date is converted to local time before it is taken from the local clock.
            TimeSpan ts = DateTime.Now - (DateTime)Client.ClientManager.client.ServerToLocal(mail.dateAdded);

            // Each unit is cut toward zero and then subtracted, so hours and minutes hold only the
            // remainder below the next larger unit.
            int days = (int)ts.TotalDays;
			ts = ts.Subtract(TimeSpan.FromDays(days));

			int hours = (int)ts.TotalHours;
			ts = ts.Subtract(TimeSpan.FromHours(hours));

			int minute = (int)ts.TotalMinutes;
			ts = ts.Subtract(TimeSpan.FromMinutes(minute));

            // Only the largest non-zero unit is shown. Example: 1 day 3 hours gives "1 day ago",
            // and 90 seconds gives "1 minute ago".
            if(days > 0)
            {
                dateText.text = days.ThousandSeperate() + " day" + (days > 1 ? "s" : string.Empty) + " ago";
            }else if(hours > 0)
            {
                dateText.text = hours.ThousandSeperate() + " hour" + (hours > 1 ? "s" : string.Empty) + " ago";
            }else if(minute > 0)
            {
                dateText.text = minute.ThousandSeperate() + " minute" + (minute > 1 ? "s" : string.Empty) + " ago";
            }else 
            {
				int seconds = Mathf.FloorToInt((float)ts.TotalSeconds);
                dateText.text = seconds.ThousandSeperate() + " second" + (seconds > 1 ? "s" : string.Empty) + " ago";
            }
        }
    }
}
