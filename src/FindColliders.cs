using UnityEngine;

public class FindColliders : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hit = Physics.RaycastAll(ray, 100f);
			foreach (RaycastHit c in hit) 
			{
				if (c.collider != null) 
				{
					Debug.Log(c.collider.gameObject.name);
				}
			}
		}
	}
}
