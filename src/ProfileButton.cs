/*
 * Turns a text label into a link to a user profile or, with isAlliance set, to an alliance's
 * region view. LateUpdate watches the label, keeps the raw text as the name and displays it
 * without a leading underscore; clicks then open the view for that name.
 */
using System;
using UnityEngine;
using Windows;
using Client;
using Client.Data;

[RequireComponent(typeof(TextMesh))]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(InputElement))]
public class ProfileButton : MonoBehaviour 
{
	public bool isAlliance = false;

	public TextMesh target
	{
		get
		{
			return GetComponent<TextMesh>();
		}
	}

	public InputElement inputElement
	{
		get
		{
			return GetComponent<InputElement>();
		}
	}

	string username = string.Empty;
	string cached = string.Empty;
	
	void OnEnable()
	{
		inputElement.inputAction += HandleInputAction;
	}
	
	void OnDisable()
	{
		inputElement.inputAction -= HandleInputAction;
	}

	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		// Ignores other actions, input not treated as a click, and clicks while anything is
		// loading.
		if(action != InputElement.InputAction.Click || !input.IsConsideredClick())
			return;
		
		if(WindowManager.defaultManager.isLoading || WindowManager.defaultManager.getWindowOfType<LoadingWindow>() != null)
			return;

		if(string.IsNullOrEmpty(username))
			return;
		
		// Names stored with a leading underscore are displayed but not clickable.
		if(username.Substring(0, 1) == "_")
			return;

		if(isAlliance)
		{
            // A cached alliance opens at once; otherwise a loading window stays up until the
            // alliance has been fetched.
            var alliance = CacheManager.GetAlliance(username);
            if (alliance != null)
            {
                GameWindow.gameWindow.CloseView();
                GameWindow.gameWindow.ShowRegionView(alliance);
            }
            else
            {
                LoadingWindow.Show("Loading..", () =>
                {
                    CacheManager.GetAlliance(username, (loadedAlliance) =>
                    {
                        LoadingWindow.Hide();
                        GameWindow.gameWindow.CloseView();
                        GameWindow.gameWindow.ShowRegionView(loadedAlliance);
                    });
                });
            }
		}
		else
		{
			GameWindow.gameWindow.SwapView<UserProfileWindow>("UserProfileWindow", (UserProfileWindow newWindow) => {
				newWindow.LoadUser(username);
			}, true);
		}
	}
	
	void LateUpdate()
	{
		if(cached != target.text)
		{
			// The raw text, underscore included, is kept before the label is stripped.
			username = target.text;
			if(target.text.StartsWith("_"))
				target.text = target.text.Substring(1);
			
			// Caching the stripped text stops the next frame seeing a new change, which would
			// overwrite username without its underscore.
			cached = target.text;
			
			inputElement.MatchBoxCollider(0.2f);
		}
	}
}
