/*
 * Each frame, gives a map button a locked or unlocked look and behaviour based on the locked flag.
 * It toggles the click and tween components and swaps its two labels.
 */
using UnityEngine;

public class MapButtonInfo : MonoBehaviour {
	
	
	public bool locked = true;
	
	public tk2dTextMesh lockedText;
	public tk2dTextMesh buttonText;
	
	public tk2dSprite buttonGraphic;
	
	private tk2dUITweenItem tItem;
	private tk2dUIItem UIItem;
	
	float alpha = 0.75f;
	
	/// <summary>
	/// Components are looked up once. tk2dUIItem must be on this object and tk2dUITweenItem on it
	/// or a child, or Update throws.
	/// </summary>
	void OnEnable()
	{
		if(UIItem == null)
		{
			UIItem = GetComponent<tk2dUIItem>();
		}
		if(tItem == null)
		{
			tItem = GetComponentInChildren<tk2dUITweenItem>();
		}
	}
	
	void Update() {
		if(locked)
		{	
			if(tItem.enabled)
			{
				tItem.enabled = false;
			}
			if(UIItem.enabled)
			{
				UIItem.enabled = false;
			}
			if(!lockedText.gameObject.activeSelf)
			{
				lockedText.gameObject.SetActive(true);
			}
			if(buttonText.gameObject.activeSelf)
			{
				buttonText.gameObject.SetActive(false);
			}
			// Multiplying white by 0.75 scales alpha as well, giving (0.75, 0.75, 0.75, 0.75), so
			// a locked button is both darker and partly transparent.
			buttonGraphic.color = Color.white * alpha;
		}
		else
		if(!locked)
		{
			if(!tItem.enabled)
			{
				tItem.enabled = true;
			}
			if(!UIItem.enabled)
			{
				UIItem.enabled = true;
			}
			if(lockedText.gameObject.activeSelf)
			{
				lockedText.gameObject.SetActive(false);
			}
			if(!buttonText.gameObject.activeSelf)
			{
				buttonText.gameObject.SetActive(true);
			}
			buttonGraphic.color = Color.white ;
		}
	}
}
