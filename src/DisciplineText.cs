/*
 * Displays "X" and the player's discipline count, rewriting and committing the mesh only on frames
 * where the value changed.
 */
using UnityEngine;

public class DisciplineText : MonoBehaviour {

	tk2dTextMesh text;
	
	
	void Start () {
	
		text = GetComponent<tk2dTextMesh>();
		
	}
	
	int last;
	void Update () 
	{
		if(Wrapper.Instance.Discipline != last)
		{
			
			text.text = "X" + Wrapper.Instance.Discipline.ToString();
			text.Commit();
		}
		
		last = Wrapper.Instance.Discipline;
	}
}
