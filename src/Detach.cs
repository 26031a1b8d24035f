/*
 * Unparents its GameObject on request, optionally at Start, then disables itself.
 */
using UnityEngine;

public class Detach : MonoBehaviour {


	private bool detatchAtStart = false;

	// Use this for initialization
	void Start () {
		if(detatchAtStart){
			DetachMe();
		}
	}
	
	public void DetachMe () {
		if(transform.parent != null)
			transform.parent = null;

		enabled = false;
	}
}
