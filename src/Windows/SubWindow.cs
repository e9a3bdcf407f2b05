/*
 * Base for toggled views. Show activates the object and its views and then refreshes, Hide
 * deactivates both, and Refresh passes on to the views.
 */
using UnityEngine;

namespace Windows
{
	public class SubWindow : MonoBehaviour
	{
		protected ViewController views = new ViewController();
		
		public virtual void Show()
		{
			this.gameObject.SetActive(true);

			views.Show();
			
			Refresh();
		}
		
		public virtual void Hide()
		{
			this.gameObject.SetActive(false);

			views.Hide();
		}
		
		public virtual void Refresh()
		{
			views.Refresh();
		}
	}
}
