/*
 * Keeps a single manager that survives scene loads and holds shared prefabs and a default user
 * picture; any later copy destroys itself.
 */
using UnityEngine;


public class PrefabManager : MonoBehaviour {

	static PrefabManager instance;
	public static PrefabManager Instance
	{
		get { return instance; }
	}
	
	public GameObject elitePrefab;
	public GameObject facebookPrefab;
	public GameObject ninjaScoreText;

	public Texture defalutUserImage;
	void Awake (){
		if (instance != null) {
			Destroy(gameObject);
			}
		else{
			instance = this;
		}
		DontDestroyOnLoad(gameObject);
	}


}
