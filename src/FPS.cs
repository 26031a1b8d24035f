/*
 * Shows frames per second, refreshed four times a second by multiplying the frames counted in each
 * quarter-second window by four, so 15 frames gives 60.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

	float updateRate = 4f;
	int frameCount = 0;
	
	int fps;
	float nextUpdate = 0;
	
	tk2dTextMesh text;
	
	void Start () {
		
		text = GetComponent<tk2dTextMesh>();
		
	}
	
	void Update () {
		
		frameCount++;
		if(Time.time > nextUpdate) {
			
			nextUpdate = Time.time + 1 / updateRate;
			fps = (int) (frameCount * updateRate);
			frameCount = 0;
			
			text.text = fps.ToString();
			text.Commit();
		}
	}
}
