using UnityEngine;

public class TutorialChangeNinja : Tutorial {

	public GameObject gesturePrefab;
	private GameObject gesture;

	public GameObject building;
	public GameObject ninjaSelectionObject;

	public override void Awake ()
	{
		base.Awake ();
	}
	
	/// <summary>
    /// Once the spawn gesture is complete it will destroy itself. The gestures location is calculated here and is pressed to spawn the tutorial
    /// NOTE: ChangeNinjaGesture is the job of the spawn gesture, initally Change Gesture was a seperate class but has now been merged into this one
    /// </summary>
	public void Update () {
		if (gesture == null) {
			gesture = (GameObject)Instantiate (gesturePrefab, Vector3.zero, Quaternion.identity);
			gesture.GetComponent<ChangeNinjaGesture>().NinjaSelectionObject = ninjaSelectionObject;
			gesture.transform.parent = transform;
			gesture.transform.localPosition = new Vector3 (building.transform.localPosition.x, building.transform.localPosition.y, 0);
		} else if(gesture.GetComponent<SpawnGesture>().IsComplete()) {
			Destroy(gesture.gameObject);
		}

	}
	
	private void OnDisable () {
		Destroy (gesture);
	}
	
}
