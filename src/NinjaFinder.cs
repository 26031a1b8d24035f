/*
 * On start, spawns an arrow at (-100,-100,-100), hands this object to its Arrow component and
 * gives it this object's parent.
 */
using UnityEngine;

public class NinjaFinder : MonoBehaviour {
	
	public GameObject arrow;
	
	// Use this for initialization
	public virtual void Start () {
		GameObject obj = (GameObject)Instantiate(arrow, new Vector3(-100,-100,-100), this.transform.rotation);
		this.Initialize(obj);
	}
	
	public virtual void Initialize(GameObject arrowGameObject)
	{
		arrowGameObject.GetComponent<Arrow>().InIt(this.gameObject);
		arrowGameObject.transform.parent = this.transform.parent;
	}
}
