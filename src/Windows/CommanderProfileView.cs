/*
 * Fills the profile panel for the selected commander id and sends a request to make that commander
 * the active one. Assigning selected redraws everything. An empty selection makes Refresh fall
 * back to the active commander's id and assign it, which runs Refresh once more, nested, with a
 * non-empty value.
 */
using UnityEngine;
using Client;
using Client.Data;
using Client.Data.CodexData;

namespace Windows
{
    public class CommanderProfileView : SubWindow 
    {
        public TextMesh nameText;
        public TextMesh descriptionText;
        public TextMesh statsText;
        public TextMesh currentLevelText;
        public TextMesh nextLevelText;
        public TextMesh expText;
        
        public GeekSprite expBar;

        public CommanderSwapScroller scoller;

        public InputElement swapButton;

        private string _selected;
        public string selected
        {
            get { return _selected; }
            // Every assignment redraws, even of the same id; CommanderSwapScroller assigns this
            // each frame, so Refresh then runs every frame.
            set { _selected = value; Refresh(); }
        }

        void OnEnable()
        {
            swapButton.inputAction += HandleSwapButtonAction;
        }

        void OnDisable()
        {
            swapButton.inputAction -= HandleSwapButtonAction;
        }

        void HandleSwapButtonAction (InputElement element, InputElement.InputAction action, IInput input)
        {
            if (action != InputElement.InputAction.Click || !input.IsConsideredClick()) return;

            // The request is sent from the loading window's callback; success hides the window,
            // while an error leaves it open with the error description as its close message.
            LoadingWindow.Show("Activating..", () =>
            {
                ClientManager.client.Send(new ChangeCommanderRequest(selected), (request,result) =>
                {
                    if(result.error == null)
                        LoadingWindow.Hide();
                    else LoadingWindow.SetCloseMessage(result.error.desc);
                });
            });
        }

        public override void Refresh ()
        {
            base.Refresh ();
            if(string.IsNullOrEmpty(selected)) selected = ClientManager.client.outpost.commander._id;
            Client.Data.Commander commander = ClientManager.client.outpost.GetCommander(this.selected);
            CommanderInfo info = Codex.instance.GetCommanderInfo(commander._id);

            BattleAttributes attributes = ClientManager.client.outpost.GetCommanderAndItems(commander._id);

            nameText.text = info.name;
            descriptionText.text = info.description;
            
            statsText.text = "+"+attributes.attack+"%"
                +"\n+"+attributes.defense+"%"
                +"\n+"+attributes.speed+"%"
                +"\n+"+attributes.luck+"%";
            currentLevelText.text = "LEVEL " + commander.currentLevel.ThousandSeperate();
            nextLevelText.text = "LEVEL "+commander.nextLevel.ThousandSeperate();
            expText.text = "XP".SetOrange() + " " + (commander.exp.ThousandSeperate() + "/" +commander.expAtNextLevel.ThousandSeperate()).SetWhite();
            // progress becomes the crop width, e.g. 0.25 gives Rect(0,0,0.25,1); RegenerateMesh
            // then rebuilds the bar with that crop.
            expBar.config.crop = new Rect(0,0,commander.progress,1);
            expBar.RegenerateMesh();

            // The button shows only for a commander other than the active one.
            swapButton.gameObject.SetActive(this.selected != ClientManager.client.outpost.commander._id);
        }
    }
}
