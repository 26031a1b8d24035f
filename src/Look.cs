using UnityEngine;

public class Look : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// 5 a frame at 60 frames a second, the same distance a second at any frame rate.
		float speed = 300f * Time.deltaTime;
		if (Input.GetKey(KeyCode.UpArrow))
		{
			transform.position += new Vector3(0f, speed, 0f);
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			transform.position += new Vector3(0f, -speed, 0f);
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			transform.position += new Vector3(speed, 0f, 0f);
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			transform.position += new Vector3(-speed, 0f, 0f);
		}
	}
}
