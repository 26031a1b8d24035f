/*
 * Holds ten sample first names, last names, scores and image slots behind one static Instance. The
 * first DummyData to wake becomes Instance, and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class DummyData : MonoBehaviour 
{
	static DummyData instance;
	
	public string[] firstNames =new string[]{
		"Alex",
		"Sam",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		""
	};
	public string[] lastNames =new string[]{
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		""
	};
	public int[] scores =new int[]{
		1,
		2,
		3,
		4,
		5,
		6,
		7,
		8,
		9,
		10
	};
	/// <summary>
	/// Ten empty slots, one per entry of the arrays above.
	/// </summary>
	internal Texture[] userImages = new Texture[10];

	public static DummyData Instance
	{
		get
		{ 
			return instance; 
		}
	}

	void Awake()
	{
		if (instance == null){
			instance = this;
		}
		else{
			Destroy(gameObject);
		}
	}
}
