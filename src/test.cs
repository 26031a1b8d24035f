using UnityEngine;

public class test : MonoBehaviour 
{

	tk2dUIItem item;

	// Use this for initialization
	public void Start()
	{
	}

	private void onInitialised(Unibiller result)
	{
		Debug.Log(result);
	}
}
