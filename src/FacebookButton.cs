/*
 * Each frame, shows the child sprite and enables the UI item while signed in, and reverses both
 * otherwise.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour 
{
	protected tk2dUIItem button;
	protected tk2dSprite image;

	public virtual void Start()
	{
		image = GetComponentInChildren<tk2dSprite>();
	}

	public virtual void Update()
	{
		if(FB.IsLoggedIn)
		{
			if(!image.gameObject.activeSelf)
				image.gameObject.SetActive(true);
			if(!button.enabled)
				button.enabled = true;
		}
		else
		{
			if(image.gameObject.activeSelf)
				image.gameObject.SetActive(false);
			if(button.enabled)
				button.enabled = false;
		}
	}

	/// <summary>
	/// Caches the UI item once; Update reads it, so this must run first.
	/// </summary>
	public void FindButton()
	{
		if(button == null)
		{
			button = MethodLibrary.FindUIItem(gameObject);
		}
	}
}
