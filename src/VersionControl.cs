/*
 * Posts the game version to a server and stores the reply. _data keeps the raw text, and _rc gets
 * the integer before the first "<br>". Callers poll _rc, which stays -100 until a reply arrives
 * and becomes -99 when the request reports an error.
 */
using UnityEngine;
using System.Collections;

public class VersionControl : MonoBehaviour {
	
	public int _rc = -100;
	public string _data = string.Empty;
	
	// Query the server
	public void Query()
	{
		string url = "http://game-server.example/nf_20130820/vXtL.php";
		WWWForm form = new WWWForm();
		form.AddField("xcv", GlobalConfig.GameVersion);
		
		WWW www = new WWW(url, form);
		StartCoroutine(WaitForRequest(www));
	}

	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			_data = www.text;
			
			string[] data = _data.Split(new string[] {"<br>"}, System.StringSplitOptions.RemoveEmptyEntries);
			// The first piece must be an integer; otherwise int.Parse throws and _rc keeps its old
			// value.
			_rc = int.Parse(data[0]);
		} 
		else 
		{
			_rc = -99;
		}    
	}
}
