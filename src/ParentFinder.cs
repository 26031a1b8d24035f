using UnityEngine;

public class ParentFinder : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (gameObject.transform.parent == null) {
            Destroy(gameObject);
        }
	}
}
