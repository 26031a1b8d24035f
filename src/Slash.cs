/*
 * Animates a slash mark on a clipped sprite. The x of the clip rectangle sweeps across at speed
 * units per second, then the sprite fades out and destroys its object. Start picks one of two
 * sprites at random and sets the sweep's starting point by direction. Update keeps sweeping while
 * rate stays on its starting side of zero, then switches to fading.
 */
using UnityEngine;

public class Slash : MonoBehaviour {

	public SlashDirection slashDirection;
	public float rate = 1;
	float speed = 3;
	float alpha = 1f;
	
	tk2dClippedSprite cliped;
	
	public enum SlashDirection
	{
		Left,
		Right,
	}
	
	/// <summary>
	/// These names are passed to SetSprite, so they must exist in the sprite's collection.
	/// </summary>
	string[] slash = {"Slash 02", "Slash 03"};
	
	void Start()
	{
		cliped = GetComponent<tk2dClippedSprite>();
		
		switch(slashDirection)
		{
		case SlashDirection.Left:
			rate = 1f;
			break;
		case SlashDirection.Right:
			rate = -1f;
			break;
		}
		
		SelectSprite();
	}
	
	void Update()
	{
		
		
		switch(slashDirection)
		{
		case SlashDirection.Left:
			// Left starts at 1 and falls, and fading begins once rate reaches zero. At speed 3 the
			// sweep takes about a third of a second.
			if(rate > 0)
			{
				RateProgress();
			}
			else
				Fade();
			break;
		case SlashDirection.Right:
			if(rate < 0)
			{
				RateProgress();
			}
			else
				Fade();
			break;
		}
	}
	
	void RateProgress()
	{
		rate = RateDirection();
		cliped.ClipRect = new Rect(rate, 0, 1, 1);
	}
	
	float RateDirection()
	{
		float temp = rate;
		switch(slashDirection)
		{
		case SlashDirection.Left:
			temp -= Time.deltaTime * speed;
			break;
		case SlashDirection.Right:
			temp += Time.deltaTime * speed;
			break;
		}
		return temp;
	}

	void Fade()
	{
		if(alpha > 0f)
		{
			// Alpha drops by 2 per second, so the fade lasts about half a second before the object
			// is destroyed.
			alpha -= Time.deltaTime*2;
			cliped.color = Color.white * alpha;
		}
		else
			Destroy(gameObject);
	}
	
	void SelectSprite()
	{
		// With int arguments the upper bound is excluded, so either name can be picked.
		int index = Random.Range(0, slash.Length);
		cliped.SetSprite(slash[index]);
	}
	
	void Reset()
	{
		if(slashDirection == SlashDirection.Left)
			rate = 1f;
		else
			rate = -1f;
		alpha = 1f;
		
		cliped.color = Color.white * alpha;
	}
}
