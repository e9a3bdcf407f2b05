/*
 * Unity component whose only state is a public MenuPopup reference.
 */
using UnityEngine;

public class TinyNotification : MonoBehaviour {

	public MenuPopup popup;

}
