/*
 * Moves its object to a set position once at Start, locally or in world space.
 */
using UnityEngine;

public class Placement : MonoBehaviour {

	public Vector3 position;

	public bool local = false;

	public void Start(){
		if(local){
			transform.localPosition = position;
		}else{
			transform.position = position;
		}
	}
}
