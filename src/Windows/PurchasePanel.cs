/*
 * Shows one in-game purchase with its description, price and gold icon, and starts the purchase
 * when the buy button is clicked. Text comes from the store's product when the store has a
 * formatted price for it, otherwise from the game's own purchase data, and otherwise a loading
 * placeholder. The panel refreshes when it is enabled, when the store's product list changes and
 * when the game data updates.
 */
using UnityEngine;
using Client.Data;
using System.Collections.Generic;
using Client.Data.CodexData;

namespace Windows {
    public class PurchasePanel : MonoBehaviour {

        /// <summary>
        /// Set by other code, as the not-enough-resources dialog does, which then calls Refresh.
        /// </summary>
        public PurchaseInfo.Type purchaseType;
        public TextMesh infoText;
        public TextMesh priceText;
        public InputElement buyButton;
        public GeekSprite sprite;

        // Use this for initialization
        void OnEnable() {
            buyButton.inputAction += HandleBuyButtonAction;
            StoreManager.OnProductsUpdated += HandleProductsUpdated;
            Codex.OnUpdate += Refresh;
            Refresh();
        }

        void OnDisable() {
            buyButton.inputAction -= HandleBuyButtonAction;
            StoreManager.OnProductsUpdated -= HandleProductsUpdated;
            Codex.OnUpdate -= Refresh;
        }

        void HandleProductsUpdated (List<StoreProduct> obj)
        {
            Refresh();
        }

        public void Refresh()
        {
            StoreProduct storeproduct = StoreManager.instance.GetProduct(PurchaseInfo.ProductID(purchaseType));
            PurchaseInfo codex = Codex.instance.Get(purchaseType);

            // A product with an empty formatted price counts as not loaded, so the game's own
            // description and price are shown instead.
            if(storeproduct == null || string.IsNullOrEmpty(storeproduct.formattedPrice)) {
                if(codex == null) {
                    infoText.text = "Loading..";
                    priceText.text = "$?.??";
                }
                else {
                    infoText.text = codex.description;
                    priceText.text = codex.formattedPrice;
                }
            } else {
                // With game data present, the text is prefixed with "BUY: " and the readable type
                // name on its own line.
                infoText.text = (codex!=null?"BUY: "+codex.type.ToString().Wordify()+"\n":string.Empty) + storeproduct.description;
                priceText.text = storeproduct.formattedPrice;
            }

            if(sprite != null)
            {
                // Starts from the current texture, so types that are not gold tiers keep the
                // sprite they already show.
                GeekSpriteReference spriteRef = new GeekSpriteReference(sprite.sprite.collectionGUID, sprite.sprite.textureGUID);

                if(purchaseType == PurchaseInfo.Type.tiny_gold) {
                    spriteRef = new GeekSpriteReference(sprite.sprite.collectionGUID, "Tiny_Gold");
                }
                else if(purchaseType == PurchaseInfo.Type.small_gold) {
                    spriteRef = new GeekSpriteReference(sprite.sprite.collectionGUID, "Small_Gold");
                }
                else if(purchaseType == PurchaseInfo.Type.medium_gold) {
                    spriteRef = new GeekSpriteReference(sprite.sprite.collectionGUID, "Medium_Gold");
                }
                else if(purchaseType == PurchaseInfo.Type.large_gold) {
                    spriteRef = new GeekSpriteReference(sprite.sprite.collectionGUID, "Large_Gold");
                }
                else if(purchaseType == PurchaseInfo.Type.huge_gold) {
                    spriteRef = new GeekSpriteReference(sprite.sprite.collectionGUID, "Huge_Gold");
                }
                else if(purchaseType == PurchaseInfo.Type.massive_gold) {
                    spriteRef = new GeekSpriteReference(sprite.sprite.collectionGUID, "Massive_Gold");
                }

                sprite.SwapSprite(spriteRef);

            }
            
        }

        void HandleBuyButtonAction(InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action == InputElement.InputAction.CLICK == false || input.IsConsideredClick() == false) return;
            // Hands the product ID for this type to the purchase manager.
            ClientPurchaseManager.Purchase(PurchaseInfo.ProductID(purchaseType));
        }
    }
}
