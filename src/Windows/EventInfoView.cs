/*
 * Event info subview showing the current event's killed and lost totals and an attack button. It
 * redraws whenever EventsManager raises its refresh event. It listens for that event and the
 * button only while enabled. Attack swaps the game view to the attack window and starts an event
 * attack there.
 */
using UnityEngine;
using Client;
using Client.Data;

namespace Windows
{
    public class EventInfoView : SubWindow
    {

        public TextMesh statsText;

        public InputElement attackButton;

        void OnEnable()
        {
            attackButton.inputAction += HandleAttackInputAction;
            EventsManager.OnEventRefresh += HandleEventRefresh;
        }

        void OnDisable()
        {
            attackButton.inputAction -= HandleAttackInputAction;
            EventsManager.OnEventRefresh -= HandleEventRefresh;
        }

        void HandleEventRefresh ()
        {
            Refresh();
        }

        public override void Refresh ()
        {
            base.Refresh ();
            var eventDetails = EventsManager.GetEventDetails();
            if(eventDetails != null)
            {
                // Killed on the first line, lost on the second. When details are not loaded yet,
                // the previous text stays.
                statsText.text = eventDetails.currentEvent.killed.ThousandSeperate() + "\n" + eventDetails.currentEvent.lost.ThousandSeperate();
            }
        }

        void HandleAttackInputAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.Release)
                return;
            Attack();
        }

        void Attack()
        {
            // The attack starts in the callback, once the new attack window exists, with "_event"
            // as the target.
            GameWindow.gameWindow.SwapView<AttackWindow>("AttackWindow", delegate(AttackWindow newWindow) {
                newWindow.Attack("_event");
            });
        }
    }
}
