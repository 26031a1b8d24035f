/*
 * Picks a random tree sprite for the last saved season at Start, and can move the tree to a random
 * height.
 */
using UnityEngine;

public class TreeLayer : MonoBehaviour {

	private tk2dSprite sprite;
	private int currentSeason;

	private Vector2 range = new Vector2(760, 780);
	private int treeCount = 5;

	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		currentSeason = KeyLibrary.Instance.LoadLastSeason();
		ChangeSprite();
	}

	private void ChangeSprite(){
		string newSprite = string.Empty;
		// Random.Range with ints excludes the maximum, so this yields 1 to 5.
		int spriteNumeral = Random.Range(1, treeCount+1);
		// A season outside the four leaves the sprite name empty.
		switch(currentSeason){
		case (int)Level.Summer:
			newSprite = GetSummerName(spriteNumeral);
			break;
		case (int)Level.Spring:
			newSprite = GetSpringName(spriteNumeral);
			break;
		case (int)Level.Fall:
			newSprite = GetFallName(spriteNumeral);
			break;
		case (int)Level.Winter:
			newSprite = GetWinterName(spriteNumeral);
			break;
		}
		sprite.SetSprite(newSprite);
	}

	internal void ChangeHeight(){

		// Picks any height from 760 to 780, keeping x and z.
		float newHeight = Random.Range(range.x, range.y);
		transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
	}

	/// <summary>
	/// Builds the sprite name with a zero-padded number, so 3 gives "Spring Tree 03"; the other
	/// season builders follow the same pattern.
	/// </summary>
	public string GetSpringName(int value){
		string name = "Spring Tree ";
		if(value > 10){
			name += value;
		}else{
			name = name +"0"+ value;
		}
		return name;
	}

	public string GetSummerName(int value){
		string name = "Summer Tree ";
		if(value > 10){
			name += value;
		}else{
			name = name +"0"+ value;
		}
		return name;
	}

	public string GetFallName(int value){
		string name = "Fall Tree ";
		if(value > 10){
			name += value;
		}else{
			name = name +"0"+ value;
		}
		return name;
	}

	public string GetWinterName(int value){
		string name = "Winter Tree ";
		if(value > 10){
			name += value;
		}else{
			name = name +"0"+ value;
		}
		return name;
	}
}
