/*
 * Rotates the object about its z axis by rotationSpeed degrees each frame, so the spin rate
 * depends on the frame rate.
 */
using UnityEngine;

public class Spin : MonoBehaviour {
	public float rotationSpeed = 10f;
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0, 0, rotationSpeed));
	}
}
