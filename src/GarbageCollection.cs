/*
 * Forces a full garbage collection about every half second of game time.
 */
using UnityEngine;

public class GarbageCollection : MonoBehaviour {
	
	private float t;
	private float time = 0.5f;


	// Use this for initialization
	void Start () {
		t = time;
	}
	
	void FixedUpdate () {
		t -= Time.deltaTime;
		if(t < 0){
			t =time;
			System.GC.Collect();
		}
	}
}
