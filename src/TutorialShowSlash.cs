/*
 * Demo loop for the slash. After a 1.5 second wait a press gesture appears at gesturePos. Once
 * that gesture object is destroyed the grid starts its path, and when the grid reports done the
 * wait begins again.
 */
using UnityEngine;

public class TutorialShowSlash : Tutorial {
	
	public GameObject pressGesture;
	public Grid grid;
	
	private GameObject gesture;
	public Transform gesturePos;
	
	private enum SlashState {

		Press,
		Slash,
		Wait

	}
	private SlashState slashState = SlashState.Wait;

	private float progress;
	private float time = 1.5f;

	public override void Awake ()
	{
		
		base.Awake ();
		
	}

	private void OnEnable ()
	{
		// Starting at the full delay makes the first gesture appear on the next frame instead of
		// after 1.5 seconds.
		progress = time;
	}

	private void OnDisable ()
	{
		if (gesture != null) {
			Destroy (gesture);
		}
		
		progress = 0;
		slashState = SlashState.Wait;
	}
	
	public void Update () {
		
		switch (slashState) {

		case SlashState.Wait:
			progress += Time.deltaTime;
			if(progress > time) {
				progress = 0;
				gesture = (GameObject)Instantiate (pressGesture, new Vector3(gesturePos.position.x, gesturePos.position.y, -2), Quaternion.identity);
				gesture.transform.parent = transform;
				slashState = SlashState.Press;
			}
			break;
		case SlashState.Press:
			if(gesture == null) {
				grid.StartPath ();
				slashState = SlashState.Slash;
			}
			break;
		case SlashState.Slash:
			if(grid.ShowComplete ()) {
				slashState = SlashState.Wait;
			}
			break;

		}
		
	}

}
