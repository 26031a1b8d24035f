/*
 * Shows the signed-in player's photo as a sprite inside two border sprites scaled to
 * FacebookItem.imageSize. Start builds it at once, requesting the photo first when missing. While
 * the shared sprite is still null, Update keeps requesting, then calls Display once a texture has
 * existed for over five seconds.
 */
using UnityEngine;

public class FacebookImage : MonoBehaviour 
{
	
	public enum ImageState {User = 0, Friend};
	public ImageState imageState = ImageState.User;
	Texture defalutImage;
	/// <summary>
	/// Static, so once any instance creates it, every instance's Update stops retrying.
	/// </summary>
	public static GameObject image;
	public tk2dSpriteCollectionSize size = new tk2dSpriteCollectionSize();
	tk2dSprite[] borders = new tk2dSprite[2];
	Vector2 boardersImageSize = new Vector2(150, 106);
	float textureWaitTime = 0;

	void Start () 
	{
		defalutImage = PrefabManager.Instance.defalutUserImage;
	
		// The first two children must carry tk2dSprite borders.
		for(int i = 0; i < borders.Length; i++)
		{	
			borders[i] = transform.GetChild(i).gameObject.GetComponent<tk2dSprite>();
			// The border art is 150x106, so an imageSize of 300x212 gives scale (2, 2, 1).
			borders[i].scale = new Vector3(FacebookItem.imageSize[0] / boardersImageSize.x,
			                               FacebookItem.imageSize[1] / boardersImageSize.y, 1);
			if(!FB.IsLoggedIn)
			{
				borders[i].gameObject.SetActive(false);
			}
		}
		if (FB.IsLoggedIn) 
		{
			if(FacebookItem.UserTexture == null)
				FacebookItem.Instance.MyPictureAPICall();
			CreateSprite(FacebookItem.UserTexture);
		}
	}

	public void Update()
	{
		if (FB.IsLoggedIn) 
		{
			if(image == null)
			{
				Debug.Log(textureWaitTime);
				if(FacebookItem.UserTexture == null)
					FacebookItem.Instance.MyPictureAPICall();
				else
				{
					textureWaitTime+=Time.deltaTime;
					if(textureWaitTime > 5)
					Display(FacebookItem.UserTexture);
				}
			}
		}
		else
			Debug.Log("No Facebook");
	}


	void CreateSprite(Texture profileImage)
	{
		image = MethodLibrary.CreateSprite (profileImage, size);
		if(image != null)
		{
			image.transform.parent = transform;
			image.transform.position = transform.position;
		}
	}

	public void Display(Texture texture)
	{		
		Debug.Log("Display Called: " + texture);
		CreateSprite(texture);
		foreach(tk2dSprite boarder in borders)
		{
			boarder.gameObject.SetActive(true);
		}
	}
}
