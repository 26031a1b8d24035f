/*
 * Provides a shared instance whose coroutines tween a transform's local position, scale and z
 * angle; other components start these on themselves, as LoadManager does for its covers. Static
 * helpers turn Facebook JSON replies, parsed with MiniJSON, into dictionaries and lists. Others
 * build profile picture paths and create tk2d sprites from textures.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
using System.Collections.Generic;

public class MethodLibrary : MonoBehaviour {

	private static MethodLibrary instance;
	public static MethodLibrary Instance	{ get { return instance; } }
	/// <summary>
	/// Shared by all tweens: each running coTweenTransformTo clears this flag when it starts and
	/// sets it when it ends.
	/// </summary>
	internal bool tweenFinished = true;
	internal bool slerpFinished = true;
	
	void Awake()
	{
		// The first instance to wake becomes Instance; later ones keep running but are never
		// returned.
		if(instance == null)
		{
			instance = this;
		}
	}
	
	internal IEnumerator coTweenTransformTo(Transform transform,float time,Vector3 toPos,Vector3 toScale,float toRotation = 0f)
	{
		tweenFinished = false;
		
		Vector3 fromPos = transform.localPosition;			// save starting position
		Vector3 fromScale = transform.localScale;			// save starting scale
		Vector3 euler = transform.localEulerAngles;						// make a Vector3
		float fromRotation = euler.z;						// save starting angle
		
		float t = 0f;
		
		
		while(t < time)
		{
			float nt = Mathf.Clamp01(t/time);		// calculate interpolation Time
			// softening
			nt = Mathf.Sin(nt * Mathf.PI * 0.5f);	// calculate sinus
			transform.localPosition = Vector3.Lerp(fromPos,toPos,nt);		// lerp position
			transform.localScale = Vector3.Lerp(fromScale,toScale,nt);		// lerp scale
			// The angle is lerped as a plain number from localEulerAngles, which reports 0 to 360.
			// A move from 270 to 0 therefore turns back through 180 instead of the short way.
			euler.z = Mathf.Lerp(fromRotation, toRotation, nt); 			// lerp angle
			transform.localEulerAngles = euler;								// save angle
			yield return 0;													// wait one frame
			t += Time.deltaTime;											// update interpolation Time
		}
		// clean up
		euler.z = toRotation;												// save final angle
		transform.localPosition = toPos;									// save final position
		transform.localScale = toScale;										// save final scale
		transform.localEulerAngles = euler;									// save final angle
		
		tweenFinished = true;
	}
	
	internal IEnumerator coSlerpTransformTo(Transform transform,float time,Vector3 toPos,Vector3 toScale,float toRotation)
	{
		slerpFinished = false;
		
		Vector3 fromPos = transform.localPosition;			// save starting position
		Vector3 fromScale = transform.localScale;			// save starting scale
		Vector3 euler = transform.localEulerAngles;						// make a Vector3
		float fromRotation = euler.z;						// save starting angle
		
		float t = 0f;
		
		
		while(t < time)
		{
			float nt = Mathf.Clamp01(t/time);		// calculate interpolation Time
			// softening
			nt = Mathf.Sin(nt * Mathf.PI * 0.5f);	// calculate sinus
			// Vector3.Slerp treats the vectors as directions from the origin, so the position
			// follows an arc around the parent's origin rather than a straight line.
			transform.localPosition = Vector3.Slerp(fromPos,toPos,nt);		// lerp position
			transform.localScale = Vector3.Slerp(fromScale,toScale,nt);		// lerp scale
			euler.z = Mathf.Lerp(fromRotation, toRotation, nt); 			// lerp angle
			transform.localEulerAngles = euler;								// save angle
			yield return 0;													// wait one frame
			t += Time.deltaTime;											// update interpolation Time
		}
		// clean up
		euler.z = toRotation;												// save final angle
		transform.localPosition = toPos;									// save final position
		transform.localScale = toScale;										// save final scale
		transform.localEulerAngles = euler;									// save final angle
		
		slerpFinished = true;
	}
	
	public static Dictionary<string, string> DeserializeJSONProfile(string response) { 
		// A reply that isn't a JSON object leaves responseObject null, and TryGetValue then
		// throws.
		var responseObject = Json.Deserialize(response) as Dictionary<string, object>; 
		object firstName; 
		var profile = new Dictionary<string, string>(); 
		if (responseObject.TryGetValue ("first_name", out firstName)) { 
			profile ["first_name"] = (string)firstName; 
		} 
		return profile; 
	}
	
	public static List<object> DeserializeJSONFriends(string response) { 
		var responseObject = Json.Deserialize(response) as Dictionary<string, object>; 
		object friendsObject = 0; 
		var friends = new List<object> (); 
		if (responseObject.TryGetValue ("friends", out friendsObject)) { 
			// Expects friends to map to an object whose data entry is a list; any other shape
			// makes the casts throw.
			friends = (List<object>)(((Dictionary<string, object>)friendsObject) ["data"]); 
		} 
		return friends; 
	}
	
	public static List<object> DeserializeScores(string response) { 
		var responseObject = Json.Deserialize(response) as Dictionary<string, object>; 
		object data = 0; 
		var scores = new List<object> (); 
		// Scores are read from the top-level data list, and the result stays empty when that key
		// is absent.
		if (responseObject.TryGetValue ("data", out data)) { 
			scores = (List<object>)data; 
		} 
		return scores; 
	}
	
	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null) { 
		// GetPictureURL("123", 50, null, "square") gives "/123/picture?g&width=50&type=square",
		// while no options give "/123/picture".
		var url = string.Format("/{0}/picture", facebookID); 
		var query = width != null ? "&width=" + width.ToString() : ""; 
		query += height != null ? "&height=" + height.ToString() : ""; 
		query += type != null ? "&type=" + type : ""; 
		if (query != "") {
			url += "?g" + query; // prepend a "g" when the query is not empty
		} 
		return url; 
	}
	
	public static Dictionary<string, string> DeserializeJSONPermissions(string response) { 
		var responseObject = Json.Deserialize(response) as Dictionary<string, object>; 
		object publishActions = 0; 
		var permissions = new Dictionary<string, string> (); 
		if (responseObject.TryGetValue ("publish_actions", out publishActions)) { 
		} 
		return permissions; 
	}
	
	public static Dictionary<string, string> GetFriend(List<object> friends, int index) { 
		// The item must be a dictionary holding id, first_name and last_name; a missing key or an
		// index outside the list throws.
		var entry = (Dictionary<string, object>)friends[index]; 
		var friend = new Dictionary<string, string> (); 
		friend["id"] = (string)entry["id"];		
		friend["first_name"] = (string)entry["first_name"]; 
		friend["last_name"] = (string)entry["last_name"]; 
		return friend; 
	}
	
	public static tk2dUIItem FindUIItem(GameObject owner)
	{
		// Returns null when owner has no tk2dUIItem.
		return owner.GetComponent<tk2dUIItem>() ;
	}
	
	public static GameObject CreateSprite(Texture texture, tk2dSpriteCollectionSize size)
	{
		// A null texture yields null. Otherwise the sprite spans the whole texture with its anchor
		// at the centre, halved with integer truncation, so a 101 by 64 texture gives (50, 32).
		return texture == null ? null : tk2dBaseSprite.CreateFromTexture<tk2dSprite>(texture, size, new Rect(0.0f,0.0f,texture.width,texture.height), new Vector2 (texture.width/2, texture.height/2));
	}
}
