/*
 * Stores the text shown for each ninja, power, season and the Facebook option, and maps a content
 * ID to its text. Awake copies the strings into a list in a fixed order: seven ninjas, three
 * powers, three seasons, then Facebook. GetDescription turns an ID into a list index using the
 * ID's depth from Wrapper, so the list order must match the ID ranges.
 */
using UnityEngine;
using System.Collections.Generic;


public class DescriptionLibrary : MonoBehaviour {

	/// <summary>
	/// Filled once in Awake, so setting a property afterwards does not change what GetDescription
	/// returns.
	/// </summary>
	private List<string> descriptions = new List<string>();

	#region private string
	private string timeWarp =
		"Slows down time";

	private string bomb =
		"Your Ninjas plant bombs";

	private string slashTimewarp =
		"Slash through your enemies!";

	private string katana =
		"Katana Ninja\nDeals 2 damage";

	private string tessen =
		"Tessen Ninja\nDeals damage around itself?";

	private string manriki =
		"Manriki Ninja\nSeeks out enemies";

	private string bomber =
		"Bakudan Ninja\nDrops bombs behind";

	private string fukiya =
		"Fukiya Ninja\nShoots a Dart";

	private string shuriken =
		"Shuriken Ninja\nThorws 3 Shurikens";

	private string elite =
		"Elite Ninja\nTeleport to next target";

	private string spring = 
		"Spring\nCerry Blossom Trees are bloomed";

	private string fall =
		"Fall\nLeaves change for the comming cold";

	private string winter =
		"Winter\nWhite Powder Covers everything";

	private string facebook = 
		"Facebook\nLog into facebook and challange your friends high scores!" +
			"\nAlso receave a bonus amount of Discipline";

	#endregion
	
	#region Get Set Variables
	public string TimeWarp {
		get {
			return timeWarp;
		}
		set{
			timeWarp = value;
		}
	}
	
	public string Bomb {
		get {
			return bomb;
		}
		set{
			bomb = value;
		}
	}
	
	public string SlashTimewarp {
		get {
			return slashTimewarp;
		}
		set{
			slashTimewarp = value;
		}
	}


	public string Katana {
		get {
			return katana;
		}
		set{
			katana = value;
		}
	}

	public string Tessen {
		get {
			return tessen;
		}
		set{
			tessen = value;
		}
	}

	public string Manriki {
		get {
			return manriki;
		}
		set{
			manriki = value;
		}
	}

	public string Bomber {
		get {
			return bomber;
		}
		set{
			bomber = value;
		}
	}
	
	public string Fukiya {
		get {
			return fukiya;
		}
		set{
			fukiya = value;
		}
	}
	
	public string Shuriken {
		get {
			return shuriken;
		}
		set{
			shuriken = value;
		}
	}
	
	public string Elite {
		get {
			return elite;
		}
		set{
			elite = value;
		}
	}

	public string Spring {
		get {
			return spring;
		}
		set{
			spring = value;
		}
	}


	public string Fall {
		get {
			return fall;
		}
		set{
			fall = value;
		}
	}

	public string Winter {
		get {
			return winter;
		}
		set{
			winter = value;
		}
	}

	public string Facebook {
		get {
			return facebook;
		}
		set{
			facebook = value;
		}
	}

	#endregion

	void Awake(){
		descriptions.Add(Katana);
		descriptions.Add(Tessen);
		descriptions.Add(Manriki);
		descriptions.Add(Bomber);
		descriptions.Add(Fukiya);
		descriptions.Add(Shuriken);
		descriptions.Add(Elite);
		descriptions.Add(TimeWarp);
		descriptions.Add(Bomb);
		descriptions.Add(SlashTimewarp);
		descriptions.Add(Spring);
		descriptions.Add(Fall);
		descriptions.Add(Winter);
		descriptions.Add(facebook);
	}

	/// <summary>
	/// Depth 0 IDs start at 10, depth 1 IDs start at 100 and follow the ninjas, and depth 2 IDs
	/// start at 1000 and follow ninjas and powers. For example, with 7 ninja and 3 power slots, ID
	/// 1001 gives 1 + 10 = 11, the Fall text. Any other depth leaves the ID unchanged, and an index
	/// outside the list throws.
	/// </summary>
	public string GetDescription(int contentID){
		int type = Wrapper.Instance.ContentDepth(contentID);
		switch(type){
		case 0:
			contentID -= 10;
			break;
		case 1:
			contentID -= 100;
			contentID += Wrapper.Instance.unlockedNinjas.Length;
			break;
		case 2:
			contentID -= 1000;
			contentID += (Wrapper.Instance.unlockedPowers.Length + Wrapper.Instance.unlockedNinjas.Length);
			break;
		}
		return descriptions[contentID];
	}

	/// <summary>
	/// Returns the last entry, the Facebook text, since Awake adds it last.
	/// </summary>
	public string GetDescription(){
		return descriptions[descriptions.Count-1];
	}
}
