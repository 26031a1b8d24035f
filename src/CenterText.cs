/*
 * Keeps a row of text meshes centred around x = 350 by moving this transform left by half their
 * summed widths. It recomputes when enabled and whenever the first mesh's text changes.
 */
using UnityEngine;

public class CenterText : MonoBehaviour {

	public tk2dTextMesh[] text;
	string lastEntry;
	
	float center = 350;
	
	void OnEnable() {
		
		Center();
	}
	
	void Update() {
		
		if(text != null) {
			if(lastEntry != text[0].text)
				Center();
		}
		
		lastEntry = text[0].text;
	}
	
	public void Center() {
		
		float[] offsets = new float[text.Length];
		
		for(int i = 0; i < text.Length; i++) {
			offsets[i] = text[i].GetMeshDimensionsForString(text[i].text).x;
		}
		
		float offset = 0;
		for(int i = 0; i < offsets.Length; i++) {
			
			// Widths are made positive so a negative measured width still adds to the total.
			if(offsets[i] < 0) {
				offsets[i] = -offsets[i];
			}
			offset += offsets[i];
		}
		
		// For widths 100 and 60 the offset is 160, so x becomes 350 - 80 = 270.
		transform.localPosition = new Vector3(center - offset/2, transform.localPosition.y, transform.localPosition.z);		
	}
}
