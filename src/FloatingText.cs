/*
 * Text that rises at 50 units per second under the NinjaLayer object, clamped inside fixed screen
 * bounds. It holds for one second, then fades over about one second and destroys itself. Assign
 * sets the text, and Update does nothing until it has been called.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {
	
	float speed = 50;
	
	float lifeCycle = 1;
	float progress = 0;
	
	float alpha = 1;
	
	Vector2 xBounds = new Vector2(50, 490);
	Vector2 yBounds = new Vector2(30, 930);
	
	tk2dTextMesh textMesh;
	
	GameObject ninjaLayer;
	
	void Start () {
		
		ninjaLayer = GameObject.FindGameObjectWithTag("NinjaLayer");
		
		// Start reparents the object under the object tagged NinjaLayer, so that tag must exist in
		// the scene.
		gameObject.transform.parent = ninjaLayer.transform;
	}

	
	public void Assign(string message) {
		
		textMesh = GetComponent<tk2dTextMesh>();
		textMesh.text = message;
		textMesh.Commit();

		if(message.Length > 3) 
		{
			int amount = (message.Length - 3);
			// Each character beyond three narrows the x range by 20 on each side; a five-character
			// message gives bounds 90 to 450.
			xBounds = new Vector2(xBounds.x + 20 * (amount), xBounds.y + (-20 * (amount)));
		}
	}
	
	public void Update () {
		
		if(textMesh != null) {
			
			transform.Translate(speed * Vector3.up * Time.deltaTime);
			
			Restrict();
			
			progress += Time.deltaTime;
			if(progress > lifeCycle) {

				alpha -= Time.deltaTime;
				textMesh.color = Color.white * alpha;
				textMesh.Commit();
			}
			
			
			
			if(alpha <= 0) {
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Clamps x and y separately to their bounds while keeping z.
	/// </summary>
	private void Restrict() {
		
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		
		if(x < xBounds.x) {
			x = xBounds.x;
		}
		else if(x > xBounds.y) {
			x = xBounds.y;
		}
		if(y < yBounds.x) {
			y = yBounds.x;
		}
		else if(y > yBounds.y) {
			y = yBounds.y;
		}
		
		transform.position = new Vector3(x, y, z);
		
		
	}
}
