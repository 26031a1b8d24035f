/*
 * Sets a static flag while the panel is enabled and passes its inverse to InGamePause. On the
 * first enable with a Wrapper present, each order entry is shown only if its matching unlock count
 * is at least 1.
 */
using UnityEngine;

public class NinjaSelectionChild : MonoBehaviour {
	private bool completed = false;
	
	public static bool active = false;
	public GameObject[] order;
	
	public Pause pause;
	
	void OnEnable(){
		active = true;
		Pause();
		
		if(completed == false && Wrapper.Instance != null){
			int[] ninjaUnlocks = Wrapper.Instance.unlockedNinjas;
			
			for(int i = 0; i < order.Length; i++){
				if(ninjaUnlocks[i] >= 1){
					order[i].SetActive(true);
				} else {
					order[i].SetActive(false);
				}
			}
			
			completed = true;
		}
	}
	
	void OnDisable(){
		active = false;
		Pause();
	}
	
	private void Pause(){
		pause.InGamePause(!active);
	}
}
