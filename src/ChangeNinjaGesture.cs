/*
 * A spawn gesture that first runs a choose-a-ninja sequence. Hold waits for the down animation and
 * then for holdTime seconds at the spawn point. It then shows the selection object and tweens
 * toward a random selectable target. Move waits for that tween, takes the target's ninja as
 * ninjaPrefab, picks a new flick direction and hides the selection. Release waits for the up
 * animation, snaps back to spawnPos and sets done. From then on SpawnGesture.Update runs the
 * normal flick and spawn. ChangeDirections reads changeState and done to pick its prompts.
 */
using UnityEngine;

public class ChangeNinjaGesture : SpawnGesture 
{
	/// <summary>
	/// Once true, Update only defers to the base spawn flow, and ChangeDirections switches to the
	/// base prompts.
	/// </summary>
	internal bool done = false;
	internal ChangeState changeState;

	public GameObject holdTimePrefab;
	GameObject holdTimeObject;

	float holdProgress = 0f;

	private GameObject ninjaSelectionObject;
	public GameObject NinjaSelectionObject
	{
		get
		{
			return ninjaSelectionObject;
		}
		set
		{
			ninjaSelectionObject = value;
		}
	}
	public GameObject ninjaTarget;

	/// <summary>
	/// Added to the target's local y to get the tween destination.
	/// </summary>
	float buildingHeightOffset = 395f;
	float selectSpeed = 100f;

	internal enum ChangeState
	{
		Hold,
		Move,
		Release
	}

	/// <summary>
	/// Seconds the hold must last after the down animation completes.
	/// </summary>
	float holdTime = 1f;

	void Start () 
	{
		// Saved so Release can put the gesture back where it started.
		spawnPos = transform.position;
		// Rerolls until it picks a child whose name lacks "01". NinjaSelectionObject must be set
		// before Start and have at least one such child, or the loop does not end.
		while (ninjaTarget == null)
		{
			int randomTarget = Random.Range(0, ninjaSelectionObject.transform.childCount);
			ninjaTarget = ninjaSelectionObject.transform.GetChild(randomTarget).gameObject;
			if(ninjaTarget.name.Contains("01")){ninjaTarget = null;}
		}

		bone = FindPoint ();
	}

	public override void Update ()
	{
		if (!done) 
		{
			switch (changeState)
			{
			case ChangeState.Hold:
				Play_Down(false);
				
				// The hold timer only starts once the down animation has finished.
				if (animation.state.IsComplete())
				{
					DrawObjectAtPoint(ref holdTimeObject, holdTimePrefab);
					holdProgress += Time.deltaTime;
					
					// With holdTime 1 at 60 frames a second, this passes on about the 61st frame
					// after the animation completes.
					if (holdProgress > holdTime)
					{
						Destroy(holdTimeObject);
						NinjaSelectionObject.SetActive(true);
						holdProgress = 0f;
						Play_Hold(false);
						// For example, a target at local (200, 50) gives a destination of (200,
						// 445, 0).
						Vector3 moveToPos = new Vector3(ninjaTarget.transform.localPosition.x, ninjaTarget.transform.localPosition.y + buildingHeightOffset, 0f);
						StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(transform, 1f, moveToPos, Vector3.one, 0f));

						changeState = ChangeState.Move;
					}
				}
            break;
			
			case ChangeState.Move:

				DrawObjectAtPoint(ref holdSprite, holdPrefab);

				// Relies on MethodLibrary's shared tweenFinished flag, which the tween started in
				// Hold sets.
				if (MethodLibrary.Instance.tweenFinished)
				{
					Destroy(holdSprite);
					Play_Up(false);
					// The prefab is swapped before Direction picks the random flick direction that
					// the base Spawn will use.
					ChangeNinja();
					changeState = ChangeState.Release;
					//Hide Selection
					Direction();
					NinjaSelectionObject.SetActive(false);
				}
            break;
			case ChangeState.Release:
				if (animation.state.IsComplete())
				{
					// Returns to the start so the base Hold movement begins from spawnPos.
					transform.position = spawnPos;

					done = true;
				}
			break;
			}
		}
		else
		{
			base.Update ();
		}
	}

	public override void DrawObjectAtPoint (ref GameObject drawnObject, GameObject prefab)
	{
		base.DrawObjectAtPoint (ref drawnObject, prefab);
	}

	public override void Direction ()
	{
		base.Direction ();
	}

	public void ChangeNinja()
	{
		// The chosen target must carry a NinjaSelectUIItemReceiver.
		GlobalConfig.NINJA_TYPES ninja = ninjaTarget.GetComponent<NinjaSelectUIItemReceiver>().ninjaToSpawn;
		ninjaPrefab = ChangeNinjaInteraction.Instance.GetSpawnNinja(ninja);
	}

	public override bool IsComplete ()
	{
		return base.IsComplete ();
	}
}
