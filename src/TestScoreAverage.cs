/*
 * Posts the device identifier and a score to a test endpoint, then stores the reply's first
 * <br>-separated value in _rc, or -99 with a logged error if the request fails, and removes this
 * component. _rc stays -100 until then; if int.Parse rejects the first value it throws before the
 * component is removed.
 */
using UnityEngine;
using System.Collections;

public class TestScoreAverage : MonoBehaviour {
    public int _rc = -100;
    public string _data = string.Empty;

	public void AddScoreToTables(int score) {
        string connectionURI = "http://scores.example/nf_20130820/testAddAve.php";

        WWWForm form = new WWWForm();
        form.AddField("dvd", SystemInfo.deviceUniqueIdentifier);
        form.AddField("scr", score);

        WWW www = new WWW(connectionURI, form);
        StartCoroutine(WaitForRequest(www));
	}

    IEnumerator WaitForRequest(WWW www) {
        yield return www;

        // check for errors
        if (www.error == null) {
            _data = www.text;

            string[] data = _data.Split(new string[] { "<br>" }, System.StringSplitOptions.RemoveEmptyEntries);

            _rc = int.Parse(data[0]);//-1 or 1, if -1: Denotes an error, 1: Denotes success
            Destroy(this);
        }
        else {
            _rc = -99;
            Debug.LogError("ERROR sending score for testing");
            Destroy(this);
        }
    }
}
