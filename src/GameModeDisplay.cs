/*
 * Shows the current game mode's name, refreshing its text once on the first frame after each
 * enable.
 */
using UnityEngine;

public class GameModeDisplay : MonoBehaviour {

	private tk2dTextMesh text;
	private int gameMode;
	private bool change;
	// Use this for initialization
	void Start () {
		text = GetComponent<tk2dTextMesh>();
	}

	void OnEnable(){
		change = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(change){
			change = false;
			if(text != null){
				switch((GameMode)Wrapper.Instance.CurrentGameMode)
				{
				case GameMode.Surrounded:
					text.text = "Surrounded";
					break;
				case GameMode.LastStand:
					text.text = "Last Stand";
					break;
				}
				// Commit rebuilds the tk2d mesh; a mode not listed keeps the previous text.
				text.Commit();
			}
		}
	}
}
