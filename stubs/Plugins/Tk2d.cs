// Stand-in for the 2D sprite/UI toolkit: sprites with blank placeholder art, text meshes, UI items
// that the host presses, scrollbars, progress bars, sprite animations and the toolkit's camera.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite collection without art: every name asked for is a blank sprite.</summary>
public class tk2dSpriteCollectionData : UnityEngine.Object
{
	public List<string> spriteNames = new List<string>();
	internal static readonly tk2dSpriteCollectionData placeholder = new tk2dSpriteCollectionData { name = "Placeholder" };

	internal int GetSpriteIdByName(string spriteName)
	{
		int id = spriteNames.IndexOf(spriteName);
		if (id < 0) { spriteNames.Add(spriteName); id = spriteNames.Count - 1; }
		return id;
	}
}

[Serializable]
public class tk2dSpriteCollectionSize
{
	public float orthoSize = 1, pixelsPerMeter = 1;
}

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color spriteColor = Color.white;
	[SerializeField] Vector3 spriteScale = Vector3.one;
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int id;
	/// <summary>Size of the blank art in pixels.</summary>
	public Vector2 artSize = new Vector2(100, 100);

	public Color color { get { return spriteColor; } set { spriteColor = value; } }
	public Vector3 scale { get { return spriteScale; } set { spriteScale = value; } }
	public tk2dSpriteCollectionData Collection { get { return collection ?? tk2dSpriteCollectionData.placeholder; } }
	public int spriteId { get { return id; } set { id = value; } }
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition { name = id >= 0 && id < Collection.spriteNames.Count ? Collection.spriteNames[id] : null }; }
	}

	public void SetSprite(int newSpriteId) { id = newSpriteId; }
	public void SetSprite(string spriteName) { id = Collection.GetSpriteIdByName(spriteName); }
	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		collection = newCollection;
		SetSprite(spriteName);
	}

	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(artSize.x * Math.Abs(spriteScale.x), artSize.y * Math.Abs(spriteScale.y), 0));
	}

	/// <summary>A new object with a sprite showing the whole texture.</summary>
	public static GameObject CreateFromTexture<T>(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) where T : tk2dBaseSprite
	{
		GameObject go = new GameObject(texture.name + " sprite");
		T sprite = go.AddComponent<T>();
		sprite.collection = new tk2dSpriteCollectionData { name = texture.name };
		sprite.artSize = new Vector2(region.width, region.height);
		sprite.SetSprite(texture.name);
		return go;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string textValue = "";
	[SerializeField] Color textColor = Color.white;
	public TextAnchor anchor;
	public int maxChars = 16;
	/// <summary>Placeholder font: every character is this wide and a line this high.</summary>
	const float CharWidth = 20, LineHeight = 30;

	public string text { get { return textValue; } set { textValue = value ?? ""; } }
	public Color color { get { return textColor; } set { textColor = value; } }
	public void Commit() { }
	public int NumTotalCharacters() { return textValue.Replace("\n", "").Length; }
	public Vector2 GetMeshDimensionsForString(string s)
	{
		string[] lines = (s ?? "").Split('\n');
		int widest = 0;
		foreach (string line in lines) widest = Math.Max(widest, line.Length);
		return new Vector2(widest * CharWidth, -lines.Length * LineHeight);
	}
}

/// <summary>A pressable UI item. The host presses and releases it; each raises its events and sends
/// the configured message to sendMessageTarget. A disabled or inactive item does nothing.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnReleaseMethodName = "";
	public string SendMessageOnClickMethodName = "";
	internal bool pressed;

	public event Action OnDown;
	public event Action OnRelease;
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	internal bool Usable { get { return enabled && gameObject.activeInHierarchy; } }

	void Message(string method)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(method))
			sendMessageTarget.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	internal void Press()
	{
		if (!Usable) return;
		pressed = true;
		if (OnDown != null) OnDown();
		Message(SendMessageOnDownMethodName);
	}

	internal void Release(bool stillOver)
	{
		if (!pressed) return;
		pressed = false;
		if (!Usable) return;
		if (OnRelease != null) OnRelease();
		Message(SendMessageOnReleaseMethodName);
		if (!stillOver) return;
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		Message(SendMessageOnClickMethodName);
	}
}

public class tk2dUITweenItem : MonoBehaviour { }

/// <summary>A scrollbar whose value the host drags; OnScroll tells the scene. Its highlight
/// progress bar, when set, is kept at its value.</summary>
public class tk2dUIScrollbar : MonoBehaviour
{
	[SerializeField] float percent;
	public tk2dUIProgressBar highlightProgressBar;
	public event Action<tk2dUIScrollbar> OnScroll;

	public float Value
	{
		get { return percent; }
		set
		{
			SetScrollPercentWithoutEvent(value);
			if (OnScroll != null) OnScroll(this);
		}
	}

	public void SetScrollPercentWithoutEvent(float newScrollPercent)
	{
		percent = Mathf.Clamp01(newScrollPercent);
		if (highlightProgressBar != null) highlightProgressBar.Value = percent;
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent;
	public float Value { get { return percent; } set { percent = Mathf.Clamp01(value); } }
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public int frames = 8;
	public float fps = 15;
}

/// <summary>Plays clips without art: each runs its frames at its rate once, then completes.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool playAutomatically;
	public string defaultClipName = "Default";
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip clip;
	bool playing, paused;
	float clipTime;

	public bool Playing { get { return playing; } }
	public tk2dSpriteAnimationClip CurrentClip { get { return clip; } }
	public int CurrentFrame { get { return clip == null ? 0 : Math.Min(clip.frames - 1, (int)(clipTime * clip.fps)); } }

	void Start()
	{
		if (playAutomatically && clip == null) Play(defaultClipName);
	}

	public void Play(string name)
	{
		clip = new tk2dSpriteAnimationClip { name = name };
		clipTime = 0;
		playing = true;
		paused = false;
	}

	public void Pause() { paused = true; }
	public void Resume() { paused = false; }

	void Update()
	{
		if (!playing || paused) return;
		clipTime += Time.deltaTime;
		if (clipTime * clip.fps >= clip.frames)
		{
			playing = false;
			if (AnimationCompleted != null) AnimationCompleted(this, clip);
		}
	}
}

/// <summary>The toolkit's camera at the game's 540x960 resolution.</summary>
public class tk2dCamera : MonoBehaviour
{
	public Vector2 TargetResolution { get { return new Vector2(540, 960); } }
	public Vector2 ScaledResolution { get { return new Vector2(540, 960); } }
}

public static class tk2dUITime
{
	public static float deltaTime { get { return Time.deltaTime; } }
}

/// <summary>Skeletal animation on a toolkit object: a new animationName restarts the state.</summary>
public class tk2dSpineAnimation : MonoBehaviour
{
	[SerializeField] string currentName;
	[SerializeField] bool looping;
	public bool stop;
	public float animationSpeed = 1;
	Spine.AnimationState animationState;

	public Spine.AnimationState state
	{
		get
		{
			if (animationState == null)
			{
				animationState = new Spine.AnimationState();
				if (!string.IsNullOrEmpty(currentName)) animationState.SetAnimation(new Spine.Animation(currentName), looping);
			}
			return animationState;
		}
	}

	public string animationName
	{
		get { return currentName; }
		set
		{
			if (value == currentName) return;
			currentName = value;
			state.SetAnimation(new Spine.Animation(value), looping);
		}
	}

	public bool loop
	{
		get { return looping; }
		set { looping = value; state.Loop = value; }
	}

	void Update()
	{
		if (!stop) state.Update(Time.deltaTime * animationSpeed);
	}
}

/// <summary>A skeleton built from the bone names its art would hold.</summary>
public class tk2dSpineSkeleton : MonoBehaviour
{
	public List<string> boneNames = new List<string> { "root" };
	Spine.Skeleton built;

	public Spine.Skeleton skeleton { get { return built ?? (built = new Spine.Skeleton(boneNames)); } }
}
