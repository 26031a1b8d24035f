/*
 * Marks each store item as unlocked or not from Wrapper's saved data and stacks the items 180
 * apart, starting at y -100.
 */
using UnityEngine;

public class Store : MenuBehaviour {


	public StoreContainer[] storeContents;
	private int spread = 180;



	void Awake(){
		menuId = 6;
	}

	// Use this for initialization
	void Start () {
		foreach(StoreContainer s in storeContents){
			s.Unlocked = GetUnlockedContent(s.contentID);
		}
		Sort();
	}

	private void Sort(){
		for(int i=0; i<storeContents.Length; i++){
			storeContents[i].transform.localPosition = new Vector3(0, -spread*i - 100, storeContents[i].transform.localPosition.z);
		}
	}

	/// <summary>
	/// Depth 0 IDs from 10 index unlockedNinjas, and depth 2 IDs from 1000 index unlockedLevels.
	/// Depth 1 items always report locked, and any other depth logs a warning.
	/// </summary>
	private bool GetUnlockedContent(int contentID){
		int type = Wrapper.Instance.ContentDepth(contentID);
		bool unlocked = false;

		switch(type){
		case 0:
			contentID -= 10;
			if(Wrapper.Instance.unlockedNinjas[contentID] != 0){
				unlocked = true;
			}
			break;
		case 1:
			break;
		case 2:
			contentID -= 1000;
			if(Wrapper.Instance.unlockedLevels[contentID] != 0){
				unlocked = true;
			}
			break;
		default:
			Debug.LogWarning("Content could not be laoded in Class: Store Check Content ID");
			break;
		}
		return unlocked;
	}
}
