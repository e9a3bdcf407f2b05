/*
 * Holds at most one SubWindow as the current view. View hides the old one before showing the new
 * one, and choosing the same view again does nothing.
 */
using UnityEngine;

namespace Windows{
	public class ViewController {
		SubWindow _currentView;

		public ViewController () {

		}
		
		public SubWindow currentView{
			get {
				return _currentView;
			}
		}
		
		public void View (SubWindow view) {
			if(currentView == view) return;
			Hide ();
			
			_currentView = view;
			Show ();
		}
		
		public void Hide () {
			if(currentView == null) return;
			currentView.Hide ();
		}
		
		public void Refresh(){
			if(currentView == null) return;
			currentView.Refresh();
		}
		
		public void Show () {
			if(currentView == null) return;
			
			currentView.Show();
		}
	}
}
