/*
 * Shop window with four tabs, for gold, shields, elite and codes. Each tab button shows its view
 * and moves the tab marker under that button, and the window starts on the gold tab. All four
 * buttons share one handler, which picks the tab by which element was clicked.
 */
using UnityEngine;

namespace Windows {
    public class ShopWindow : BaseWindow {
        public MainNavTab navTab;
        public InputElement goldButton;
        public InputElement shieldButton;
        public InputElement eliteButton;
        public InputElement codesButton;

        public ShopGoldView goldView;
        public ShopShieldsView shieldsView;
        public ShopEliteView eliteView;
        public ShopCodesView codesView;

        public void ShowGold() {
            views.View(goldView);
            // The marker follows the button that was picked.
            navTab.MoveTo(goldButton.transform);
            
        }

        

        public void ShowProtection() {
            views.View(shieldsView);
            navTab.MoveTo(shieldButton.transform);
            
        }

        public void ShowElite() {
            views.View(eliteView);
            navTab.MoveTo(eliteButton.transform);
            
        }

        /// <summary>
        /// Calls the base first, then attaches the shared handler; OnDisable detaches the same
        /// four.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            goldButton.inputAction += HandleMenuButtonAction;
            shieldButton.inputAction += HandleMenuButtonAction;
            eliteButton.inputAction += HandleMenuButtonAction;
            codesButton.inputAction += HandleMenuButtonAction;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            goldButton.inputAction -= HandleMenuButtonAction;
            shieldButton.inputAction -= HandleMenuButtonAction;
            eliteButton.inputAction -= HandleMenuButtonAction;
            codesButton.inputAction -= HandleMenuButtonAction;
        }

        void Awake() {
            // Opens on the gold tab from Awake, before the first enable.
            ShowGold();
        }

        void HandleMenuButtonAction(InputElement element, InputElement.InputAction action, IInput input)
        {
            if(action != InputElement.InputAction.CLICK) return;
           
            if(element == goldButton) {
                ShowGold();
            }
            else if(element == shieldButton) {
                ShowProtection();
            }
            else if(element == eliteButton) {
                ShowElite();
            }
            else if(element == codesButton) {
                // The codes tab has no Show method of its own, so it is switched inline here.
                views.View(codesView);
                navTab.MoveTo(codesButton.transform);
            }
           
        }

    }
}
