/*
 * Shows "X" and the player's count of one power. The power index is the grandparent store
 * container's content ID minus 100.
 */
using UnityEngine;

public class AmountText : MonoBehaviour {

    tk2dTextMesh text;
    int contentID;
    
	void Start () {
	
        text = GetComponent<tk2dTextMesh>();
        contentID = transform.parent.parent.GetComponent<StoreContainer>().contentID;
        contentID -= 100;
	}
	
	
	void Update () {
	
        text.text = "X" + Wrapper.Instance.unlockedPowers[contentID].ToString();
        text.Commit();
	}
}
