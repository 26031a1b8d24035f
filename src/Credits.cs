/*
 * Stacks the credit entries vertically below one another, rerunning the layout every frame so
 * height changes show at once.
 */
using UnityEngine;

public class Credits : MenuBehaviour {

	public GameObject[] content;
	private int initialHeight = -100;

	void Awake () {
		menuId = 4;
	}

	void Start(){
		Placement();
	}

	void Update (){
		Placement();
	}

	private void Placement(){
		for(int i=0; i<content.Length; i++){
			if(i == 0){
				content[i].transform.localPosition = new Vector3(0, initialHeight, content[i].transform.localPosition.z);
				continue;
			}
			int heightBuffer = content[i-1].GetComponent<CreditContainer>().unitHeight;
			// Each entry sits the previous entry's unitHeight below it; with heights of 250 the
			// entries land at y -100, -350 and -600.
			content[i].transform.localPosition = new Vector3(0,(content[i-1].transform.localPosition.y - heightBuffer),content[i].transform.localPosition.z);
		}
	}
}
