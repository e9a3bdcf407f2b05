/*
 * Switches a search window between its input view and its results view, starting on the input
 * view.
 */
using UnityEngine;

namespace Windows {
    public class SearchWindow : BaseWindow {

        public SearchInputView searchView;
        public SearchResultView resultsView;

        

        protected override void Start() {
            base.Start();
            ShowSearchView();
        }

        public void ShowResultsView() {
            views.View(resultsView);
        }

        public void ShowSearchView() {
            // Both inputs are reset before the input view is shown again.
            searchView.usernameInput.Reset();
            searchView.allianceInput.Reset();
            views.View(searchView);
        }
    }
}
