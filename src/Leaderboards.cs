/*
 * Registers the leaderboard menu as ID 2 and toggles objects only when their state changes.
 */
using UnityEngine;

public class Leaderboards : MenuBehaviour {



	void Awake(){
		menuId = 2;
	}

	public void ToggleGameObjects(GameObject g_object, bool state){
		if(g_object.activeSelf != state){
			g_object.SetActive(state);
		}
	}

}
