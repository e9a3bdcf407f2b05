/*
 * Plays the "Button" audio clip at the world origin whenever the attached InputElement reports an
 * accepted click.
 */
using UnityEngine;

namespace UI
{
	[RequireComponent(typeof(InputElement))]
	public class ButtonSound : MonoBehaviour
	{
		public static AudioClip clip;

		public InputElement input
		{
			get
			{
				return GetComponent<InputElement>();
			}
		}

		void Awake()
		{
			// The clip is static, so the first instance to wake loads it and all later ones share
			// it.
			clip = clip ?? Resources.Load("Button") as AudioClip;
		}

		void OnEnable()
		{
			input.inputAction += HandleInputAction;
		}

		void OnDisable()
		{
			input.inputAction -= HandleInputAction;
		}

		void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
		{
			if(action != InputElement.InputAction.Click || !input.IsConsideredClick())
				return;
			
			AudioSource.PlayClipAtPoint(clip, Vector3.zero);
		}
	}
}
