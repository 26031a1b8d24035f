/*
 * Makes the object pulse by scaling it back and forth between full size and onDownScale. Whenever
 * no tween is running, Update starts a ScaleTween coroutine. The coroutine lerps from the current
 * scale to the target over tweenDuration, then clears the in-progress flag and flips state, so the
 * next Update tweens the other way. One cycle, down and back up, takes twice tweenDuration.
 */
using UnityEngine;
using System.Collections;

public class Pulse : MonoBehaviour
{
	
	public float tweenDuration = 3f;
	private bool internalTweenInProgress = false;
	private Vector3 tweenTargetScale = Vector3.one;
	private Vector3 tweenStartingScale = Vector3.one;
	private Vector3 onUpScale = Vector3.one;
	public Vector3 onDownScale = new Vector3(0.9f, 0.9f, 0.9f);
	
	private float tweenTimeElapsed = 0f;
	
	/// <summary>
	/// false means the next tween shrinks to onDownScale; true means it grows back to Vector3.one.
	/// </summary>
	private bool state = false;
	
	
	void OnDisable()
	{
		StopCoroutine("ScaleTween");            
		internalTweenInProgress = false;
	}
	
	void OnDestroy()
	{
		StopCoroutine("ScaleTween");
	}
	
	void Update()
	{
		if(!state)
		{ 
			if(!internalTweenInProgress)
			{
				tweenTargetScale = onDownScale;
				tweenStartingScale = transform.localScale;
				StartCoroutine(ScaleTween());
				// The flag is set only after StartCoroutine returns, but the coroutine clears it
				// only when it ends, and OnDisable only as it stops it, so two tweens never overlap.
				internalTweenInProgress = true;
			}
		}
		else
		{
			if(!internalTweenInProgress)
			{
				tweenTargetScale = onUpScale;
				tweenStartingScale = transform.localScale;
				StartCoroutine(ScaleTween());
				internalTweenInProgress = true;
			}
		}
	}

	
	// A simple tween which just animates the scale over time.
	IEnumerator ScaleTween() 
	{
		tweenTimeElapsed = 0.0f;
		
		while(tweenTimeElapsed < tweenDuration)
		{
			transform.localScale = Vector3.Lerp(tweenStartingScale, tweenTargetScale, tweenTimeElapsed / tweenDuration);
				       
			yield return null;
			
			// Time is added after the yield, so the first frame shows the starting scale exactly.
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
			
		// Snaps to the target, because the loop can end before the lerp reaches 1.
		transform.localScale = tweenTargetScale;
		internalTweenInProgress = false;
		state = !state;
	}
}
