/*
 * Runs scene transitions as one persistent instance. LoadLevel stores the target scene and slides
 * four cover sprites in from the right, top, left and bottom anchors while a leaves sound plays.
 * Update then steps a three-state machine: it loads the scene once the cover tween time has
 * passed, uncovers when the loaded scene matches the target, and then destroys the cover copies
 * after a further delay. The tweens run through MethodLibrary's coroutines and the sounds come
 * from SFXController, so both must exist before a load starts.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour {

	private static LoadManager instance;
	/// <summary>
	/// Logs a warning and returns null when no instance has woken yet, so callers must check the
	/// result.
	/// </summary>
	public static LoadManager Instance	{ get { if(instance != null) return instance; else Debug.LogWarning("Load Mananager Instance is null"); return null; } }
	private enum LoadState {
		None,
		StartLoad,
		EndLoad
	}
	
	/// <summary>
	/// Anchor positions are captured in Start in the order right, top, left, bottom, and
	/// PlayLoadUncover tweens each anchor back to its entry.
	/// </summary>
	private Vector3[] originalPos = new Vector3[4]; 
	
	public tk2dSprite[] sprites = new tk2dSprite[4];	
	
	public Transform right;
	public Transform top;
	public Transform left;
	public Transform bottom;

	private string levelName;
	private float progress;
	private bool confirm;
	private float confirmProgress;
	
	
	private LoadState loadState;
	
	/// <summary>
	/// Selects which entry of sprites is copied onto the anchors, and Level.Winter silences the
	/// cover sound. Start overwrites it with KeyLibrary's last season.
	/// </summary>
	private int loadCoverIndex = 1 ;
	public int LoadCoverIndex
	{
		get { return loadCoverIndex ; }
		set { loadCoverIndex = value ; }
	}
	
	private float time = 1f;
	private float loadCoversWidth = 480f;
	
	/// <summary>
	/// Forces a reload when the target is already the loaded scene. Without it, Update would
	/// uncover at once instead of loading.
	/// </summary>
	private bool playAgain = false;
	
	void Awake()
	{
		// A later copy destroys itself, so the first instance stays the one that Instance returns.
		if(instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}
	void Start() {
		DontDestroyOnLoad(gameObject);
		loadCoverIndex = KeyLibrary.Instance.LoadLastSeason();
		levelName = Application.loadedLevelName;
		// These positions are read before any tween moves the anchors, so they record the
		// uncovered layout.
		originalPos[0] = right.transform.position;
		originalPos[1] = top.transform.position;
		originalPos[2] = left.transform.position;
		originalPos[3] = bottom.transform.position;
		loadState = LoadState.None;
	}
	
	void Update() {
		switch(loadState)
		{
		case LoadState.None:
			break;
		case LoadState.StartLoad:
			progress += Time.deltaTime;
			// The scene loads only after time seconds, once the covers have slid in. After the
			// scene name matches, the else branch uncovers because progress is still above time.
			// With time 1, the scene loads at progress 1.02 and LevelLoaded runs a frame later.
			if(Application.loadedLevelName != levelName || playAgain)
			{	
				if(progress > time)
				{
					Application.LoadLevel(levelName);
					if(playAgain)
						playAgain = false;
				}
			}else
			if(progress > time)
			{
				LevelLoaded();
			}
			break;
		case LoadState.EndLoad:
			DestroyLoadCovers();
			break;
		}
	}
	
	
	public void LoadLevel(string levelName)
	{
		// Requests made during a transition are ignored until DestroyLoadCovers returns the state
		// to None.
		if(loadState == LoadState.None)
		{
			progress = 0;
			this.levelName = levelName;
			loadState = LoadState.StartLoad;
			PlayLoadCover();
			
		}
	}
	
	public void LevelLoaded()
	{
		PlayLoadUncover();
	}
	
	public void PlayAgain(string levelName)
	{
		// Set before LoadLevel so that Update reloads the same scene; it is cleared right after
		// the load call.
		playAgain = true;
		this.LoadLevel(levelName);
	}
	
	public void PlayLoadCover()
	{
		Play_CoverSFX();
		
		// Each anchor gets its own child copy of the chosen cover sprite. The copy moves with the
		// anchor and is removed in DestroyLoadCovers.
		tk2dSprite rightSprite = (tk2dSprite)Instantiate(sprites[this.loadCoverIndex],right.transform.position,right.transform.rotation);
		tk2dSprite topSprite = (tk2dSprite)Instantiate(sprites[this.loadCoverIndex],top.transform.position,top.transform.rotation);
		tk2dSprite leftSprite = (tk2dSprite)Instantiate(sprites[this.loadCoverIndex],left.transform.position,left.transform.rotation);
		tk2dSprite bottomSprite = (tk2dSprite)Instantiate(sprites[this.loadCoverIndex],bottom.transform.position,bottom.transform.rotation);
		
		rightSprite.transform.parent = right;
		topSprite.transform.parent = top;
		leftSprite.transform.parent = left;
		bottomSprite.transform.parent = bottom;
		
		// Right and left move 480 units inward on x, and top and bottom on y, each turning to its
		// own z angle over time seconds.
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(right.transform,time,new Vector3(right.transform.position.x-loadCoversWidth,
																right.transform.position.y,
																right.transform.position.z),
																new Vector3(1f,1f,1f),
																90f));
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(left.transform,time,new Vector3(left.transform.position.x+loadCoversWidth,
																left.transform.position.y,
																left.transform.position.z),
																new Vector3(1f,1f,1f),
																270f));
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(top.transform,time,new Vector3(top.transform.position.x,
																top.transform.position.y-loadCoversWidth,
																top.transform.position.z),
																new Vector3(1f,1f,1f),
																180f));
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(bottom.transform,time,new Vector3(bottom.transform.position.x,
																bottom.transform.position.y+loadCoversWidth,
																bottom.transform.position.z),
																new Vector3(1f,1f,1f),
																0f));
	}
	
	public void PlayLoadUncover()
	{
		Play_CoverSFX();
		
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(right.transform,time,originalPos[0],
																new Vector3(1f,1f,1f),
																0f));
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(top.transform,time,originalPos[1],
																new Vector3(1f,1f,1f),
																-90f));
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(left.transform,time,originalPos[2],
																new Vector3(1f,1f,1f),
																0f));
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(bottom.transform,time,originalPos[3],
																new Vector3(1f,1f,1f),
																90f));
		
		loadState = LoadState.EndLoad;
	}
	
	void DestroyLoadCovers()
	{
		confirmProgress += Time.deltaTime;
		// Waiting 1.5 times the tween time (1.5 seconds when time is 1) lets the uncover tweens
		// finish before the copies are removed.
		if(confirmProgress > time * 1.5f)
		{
			confirmProgress = 0;
			confirm = false;
			if(top.childCount > 0)
				Destroy(top.transform.GetChild(0).gameObject);
			
			if(bottom.childCount > 0)
				Destroy(bottom.transform.GetChild(0).gameObject);
			
			if(left.childCount > 0)
				Destroy(left.transform.GetChild(0).gameObject);
			
			if(right.childCount > 0)
				Destroy(right.transform.GetChild(0).gameObject);
			
			loadState = LoadState.None;
		}
	}
	
	public void IPhoneLoadLevel()
	{
		Application.LoadLevel(levelName);
	}
	
	public void Play_CoverSFX()
	{
		if(loadCoverIndex != (int)Level.Winter)
		{
			// The integer overload excludes the upper bound, so one of five sounds, 0 to 4, is
			// picked.
			int randomNumber = Random.Range(0,5);
			
			switch(randomNumber)
			{
			case 0:
				SFXController.Instance.Play_LoadCover_Leaves01();
				break;
			case 1:
				SFXController.Instance.Play_LoadCover_Leaves02();
				break;
			case 2:
				SFXController.Instance.Play_LoadCover_Leaves03();
				break;
			case 3:
				SFXController.Instance.Play_LoadCover_Leaves04();
				break;
			case 4:
				SFXController.Instance.Play_LoadCover_Leaves05();
				break;
			}
		}
	}
}
