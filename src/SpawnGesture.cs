/*
 * Demonstrates a flick that spawns a ninja. Down plays the press animation. Hold moves the gesture
 * along a random direction for time seconds while drawing the hold marker. Up spawns one ninja
 * flicked that way from spawnPos, and complete is set once the up animation ends. The direction is
 * chosen at Start, and subclasses can run their own steps before this flow.
 */
using UnityEngine;

public class SpawnGesture : Gesture 
{
	public GestureState gestureState;
	
	public GameObject ninjaPrefab;
	float progress = 0f;
	/// <summary>
	/// Per-axis ranges for the random direction; only the angle survives normalization, e.g. (3,
	/// -4) becomes (0.6, -0.8).
	/// </summary>
	Vector2 xRange = new Vector2(-5f, 5f);
	Vector2 yRange = new Vector2(-5f, 5f);
	internal Vector3 direction;
	/// <summary>
	/// At speed 500, a 0.4 second hold moves about 200 units.
	/// </summary>
	float time = 0.4f;
	int depth = -1;
	public Vector3 spawnPos;
	internal float speed = 500f;
	internal bool spawn = true;
	Vector2 v_spawnOffset = new Vector2(100f, 100f);
	internal bool complete = false;

	public override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	public void Start () 
	{
		Direction();
		bone = FindPoint ();

		// The world position at Start is where each ninja appears.
		spawnPos = transform.position;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		switch (gestureState) 
		{
		case GestureState.Down:
			Play_Down(false);
			if (animation.state.IsComplete()) 
			{
				Play_Hold(false);
				gestureState = GestureState.Hold;
			}
			break;
		case GestureState.Hold:
			transform.position += direction * speed * Time.deltaTime;
			DrawObjectAtPoint(ref holdSprite, holdPrefab);

			progress += Time.deltaTime;

			if (progress > time) {
				Play_Up(false);
				gestureState = GestureState.Up;
			}
			// Q ends the hold early.
			if (Input.GetKeyDown(KeyCode.Q)){
				Play_Up(false);
				gestureState = GestureState.Up;
			}
			break;
		case GestureState.Up:

           	 // The hold marker doubles as a once-only flag, so the ninja is spawned on the first
           	 // Up frame and not again.
           	 if (holdSprite != null) 
				{
            	  	Spawn();
           		 	Destroy(holdSprite);
            	}
            	
			if (animation.state.IsComplete()) 
			{
				complete = true;
			}
			break;
		
		}
	
	}

	void Spawn()
	{
		if (spawn) 
		{
			// localPosition is set while the ninja has no parent, so it equals the world position
			// and survives reparenting.
			GameObject obj = (GameObject)Instantiate(ninjaPrefab, Vector3.zero, Quaternion.identity);
			obj.GetComponent<Ninja>().FlickedSetDirection(direction);
			obj.transform.localPosition = spawnPos;
			obj.transform.parent = transform.parent;
			// Keeps x and y but forces z to depth, -1.
			obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, depth);
		}
	}


	public virtual void Direction()
	{
		direction = new Vector3(Random.Range(xRange.x, xRange.y), Random.Range(yRange.x, yRange.y), 0f);
		direction.Normalize();
	}

	public override void DrawObjectAtPoint (ref GameObject drawnObject, GameObject prefab)
	{
		base.DrawObjectAtPoint (ref drawnObject, prefab);
	}

	public virtual bool IsComplete()
	{
		return complete;
	}
}
