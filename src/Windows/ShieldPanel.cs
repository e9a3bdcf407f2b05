/*
 * Shop panel for one shield type: shows its description and gold cost from the game data and sends
 * a buy request on a click. The panel refreshes on enable and whenever the game data updates.
 */
using UnityEngine;
using Client;
using Client.Data.CodexData;

namespace Windows {
    public class ShieldPanel : MonoBehaviour {
        
        public Shield.Type shieldType;
        public TextMesh infoText;
        public TextMesh priceText;
        public InputElement buyButton;

        /// <summary>
        /// Looked up again from the game data on every access.
        /// </summary>
        Shield shield { get { return Codex.instance.Get(shieldType); } }

        // Use this for initialization
        void OnEnable() {
            buyButton.inputAction += HandleBuyButtonAction;
            Codex.OnUpdate += Refresh;
           
            Refresh();
        }

        void OnDisable() {
            buyButton.inputAction -= HandleBuyButtonAction;
            Codex.OnUpdate -= Refresh;
        }

        void Refresh() {
            if(shield != null) {
                infoText.text = shield.description;
                priceText.text = shield.cost.gold.ThousandSeperate();
            } else {
                // Shown until the game data has this shield.
                infoText.text = "???";
                priceText.text = "???";
            }
        }

        void HandleBuyButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action == InputElement.InputAction.CLICK == false || input.IsConsideredClick() == false) return;
            
            // A click does nothing if the shield data is missing or the outpost has less gold than
            // the cost.
            if(shield == null || ClientManager.client.outpost.resources.gold < shield.cost.gold) return;

            LoadingWindow.Show("Activating Protection..", delegate() {
                ClientManager.client.Send(new BuyShieldRequest(shieldType.ToString()), delegate(BuyShieldRequest request, AuthWWW.Result result) {
                    if(result.error == null) {
                        // On success the loading window just hides; on failure it closes with the
                        // server's error text.
                        LoadingWindow.Hide();
                        
                    } else {
                        LoadingWindow.SetCloseMessage(result.error.desc);
                    }
                });
            });
        }
    }
}
