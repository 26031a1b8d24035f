using UnityEngine;
using System.Collections.Generic;

public class TutorialSpawn : Tutorial {
	
	private enum Sequence {

		First,
		Second,
		Third
	
	}
	
	private Sequence sequence;
	public GameObject gesturePrefab; //Gestures for the spawning, has a explaination of the ninja being spawned, along with a call that the user presses
	internal GameObject gesture;
	public tk2dSprite[] buildings;
	
	internal Vector3 spawnPos = new Vector3 (0, 325, -1);
	
	private float progress;
	private float delay = 1.5f;
	
	private List<GameObject> ninjas = new List<GameObject>();
	internal Vector4[] spawnBounds;
	
	public override void Awake ()
	{
		base.Awake ();
		spawnBounds = new Vector4[buildings.Length];
	}

	public void Start () {
		for (int i = 0; i < buildings.Length; i++) {
			GetBounds (i);
		}
	}

	/// <summary>
    /// Calculates the next spawn sequence, the simple spawn is a sequence itself. Generic tutorial scripts check the user can spawn all three ninjas
    /// </summary>
	public virtual void Update ()
	{
		progress += Time.deltaTime;
		if (progress > delay) {
			GestureUpdate ((int)sequence);
		}

		DeSpawn ();
	}

	private void OnEnable ()
	{
		progress = delay;
	}

	/// <summary>
    /// Destroy any ninjas spawned at the start of the tutorial.
    /// </summary>
	private void OnDisable ()
	{
		for (int i = 0; i < buildings.Length; i++) {
			if (gesture != null) {
				Destroy (gesture);
			}
		}
		
		if (ninjas.Count > 0) {
			ninjas.Clear ();
		}
		
		progress = 0;
	}

	/// <summary>
    ///  Calculates the bounds of each building for spawning. Hard coded x,y,z value for padding away from the edge of the screen
    /// </summary>
    /// <param name="index">The building that we wish to spawn to</param>
	private void GetBounds (int index)
	{
		if (buildings != null) {
			int padding = 25;
			Bounds tempBounds = buildings [index].GetBounds ();

			spawnBounds [index].w = (tempBounds.size.x / 2 - padding) * - 1;
			spawnBounds [index].x = tempBounds.size.x / 2 - padding;

			spawnBounds [index].y = (tempBounds.size.y / 2 - padding) * -1;
			spawnBounds [index].z = tempBounds.size.y / 2 - padding;
		}

	}
		
	/// <summary>
    /// This currently is implemented by calling two functions that, at the current time are the same. This can change if more tutorial gestures are needed
    /// </summary>
    /// <param name="index">Which building this children tutorial script is going to spawn too</param>
	public void GestureUpdate (int index)
	{
		CheckSpawn (index);
		if (gesture.GetComponent<SpawnGesture> ().IsComplete ()) {
			DestroyGesture ();
			progress = 0;

			// Sequence class at the top of the script that iterates the sequence
			sequence = (Sequence)((int)sequence + 1);
			if ((int)sequence > 2) {
				sequence = Sequence.First;
			}

		}

	}
	
	public void CheckSpawn (int index)	{

		if (gesture == null) {
			Spawn (index);
		}

	}
	
	// Destroys the gesture if it exist
	public void DestroyGesture()	{

		if (gesture != null) {
			Destroy (gesture);
		}

	}

	/// <summary>
    /// Spawns the gestures at the correct place of the building
    /// </summary>
    /// <param name="index">The index of the building that the script has concluded existing on</param>
	public virtual void Spawn (int index) {

		float padding_x = 0;
		float padding_y = 0;

		GameObject tempNinjaHolder = (GameObject)Instantiate (gesturePrefab, Vector3.zero, Quaternion.identity);
		gesture = tempNinjaHolder;
		gesture.transform.parent = transform;
		gesture.transform.localPosition = new Vector3 (buildings [index].transform.localPosition.x + padding_x, buildings [index].transform.localPosition.y + padding_y, -1);

		ninjas.Add (tempNinjaHolder);
		
	}
	
	// Destroys all the spawned ninjas if there is any present
	public virtual void DeSpawn ()
	{	
		if (ninjas != null) {
			if (ninjas.Count > 0) {
				for (int i = 0; i < ninjas.Count; i++) {
					if (ninjas [i] == null) {
						ninjas.Remove (ninjas[i]);
						i--;
					}
				}
			}
		}
	}

}
