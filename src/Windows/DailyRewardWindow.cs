/*
 * Daily reward window that shows the streak day and a hidden battle pack until the player
 * collects. Collect sends one redeem request. A returned pack is revealed with a shrink-in
 * animation, while an error shows an alert. In either case the window closes three seconds later.
 * The isRedeeming flag stays set from the tap until that close, so repeat taps do nothing.
 */
using UnityEngine;
using System.Collections;
using Client;

namespace Windows
{
    public class DailyRewardWindow : BaseWindow
    {
        public TextMesh dayText;

        public BattlePackSprite battlePack;

        public TextMesh battlePackText;

        public InputElement collectButton;

        bool isRedeeming;


        protected override void Start()
        {
            base.Start();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            collectButton.inputAction += HandleCollectButtonAction;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            collectButton.inputAction -= HandleCollectButtonAction;
        }

        void HandleCollectButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Release)
                return;

            if(isRedeeming)
                return;
            
            isRedeeming = true;

            // A battlePack value of -1 means no pack was granted. An error is then reported
            // through an alert.
            Client.ClientManager.client.Send<Client.RedeemDailyRewardRequest>(new Client.RedeemDailyRewardRequest(), delegate(Client.RedeemDailyRewardRequest request, AuthWWW.Result result) {
                if(request.battlePack != -1)
                {
                    battlePack.Swap(request.battlePack);
                    battlePackText.text = "REWARD!";

                    // Starts the pack at 1.5 times its size and eases it back to normal over one
                    // second with an overshoot easing.
                    battlePack.gameObject.transform.localScale = Vector3.one * 1.5f;

                    var scaler = battlePack.gameObject.AddComponent<DScaleTween>();
                    scaler.easing = DTween.Easing.EASEOUTBACK;
                    scaler.duration = 1.0f;
                    scaler.scaleTo(Vector3.one);


                    Rawplot.FindAndTrack("DailyBonus");
                }
                else if(result.error != null)
                    AlertWindow.Show(result.error.desc);
                // Runs on success and on error alike, so the window always closes after the delay.
                StartCoroutine(CloseSoon(request.mail));
            });
        }

        IEnumerator CloseSoon(Client.Data.Mail mail)
        {
            yield return new WaitForSeconds(3.0f);

            CloseButtonPressed();

            // Cleared only after the window has closed, so the collect button stays blocked during
            // the three-second wait.
            isRedeeming = false;
        }
        
        public override void Refresh ()
        {
            base.Refresh ();

            // Shows the upcoming day of the streak. Example: 0 consecutive days shows "DAY 1".
            dayText.text = "DAY " + (Client.ClientManager.client.User.consecutiveDays + 1);

            // The pack is hidden as unknown until a redeem response reveals it.
            battlePack.Swap(BattlePackSprite.PackType.Unknown);
            battlePackText.text = "???";

        }
    }
}
