/*
 * Search form for looking up players or alliances by name. Each button validates its field, sends
 * a search request with a loading view over the form, and on success passes the results to the
 * results view and switches to it.
 */
using UnityEngine;
using Client;

namespace Windows {
    public class SearchInputView : SubWindow {

        public TextInputElement usernameInput;
        public TextInputElement allianceInput;

        public InputElement usernameButton;
        public InputElement allianceButton;

        /// <summary>
        /// The loader's active state is the flag itself; setting it shows the loader and hides the
        /// form, or the reverse.
        /// </summary>
        bool loading { get { return loader.activeSelf; } set { 
            loader.SetActive(value); 
            content.SetActive(!value); 
        } }

        public GameObject content;
        public GameObject loader;

        public SearchWindow resultsView;

        void Start() {
            // Applies each field's current text again with the second argument set to true.
            usernameInput.SetText(usernameInput.GetText(), true);
            allianceInput.SetText(allianceInput.GetText(), true);
        }

        void OnEnable() {
            usernameButton.clickAction += HandleUsernameButtonClick;
            allianceButton.clickAction += HandleAllianceButtonClick;
        }
        
        void OnDisable() {
            usernameButton.clickAction -= HandleUsernameButtonClick;
            allianceButton.clickAction -= HandleAllianceButtonClick;
        }

        void HandleAllianceButtonClick (InputElement element, IInput input)
        {
            // Ignores clicks while a search is in progress.
            if(loading) return;
            if(allianceInput.Validate()) { 
                loading = true;
                // The text is captured before sending, so the results title shows what was
                // searched even if the field changes.
                string search = allianceInput.GetText();
                Client.ClientManager.client.Send<SearchAllianceRequest>(new SearchAllianceRequest(search), delegate(SearchAllianceRequest request, AuthWWW.Result result) {
                    // Loading is cleared whether or not the request failed; on an error the form
                    // simply reappears and no results are shown.
                    loading = false;
                    if(result.error == null) {
                        resultsView.resultsView.Display(request.alliances, true, search);
                        resultsView.ShowResultsView();
                    }
                });
            }
        }

        void HandleUsernameButtonClick (InputElement element, IInput input)
        {
            if(loading) return;
            if(usernameInput.Validate()) {
                loading = true;
                string search = usernameInput.GetText();
                Client.ClientManager.client.Send<SearchUserRequest>(new SearchUserRequest(search), delegate (SearchUserRequest request, AuthWWW.Result result) {
                    loading = false;
                    if(result.error == null) {
                        resultsView.resultsView.Display(request.users, false, search);
                        resultsView.ShowResultsView();
                    }
                });

            }
        }
    }
}
