/*
 * Posts the device identifier and a score, or the game version, to a score server, and parses the
 * reply in a coroutine. Each query method starts one coroutine and returns at once, so callers
 * learn the outcome by reading _rc. _rc holds -100 until a reply or error arrives, then 1 or -1
 * from the server, or -99 on a network error. All three queries share _rc and _data, so
 * overlapping requests overwrite each other's results.
 */
using UnityEngine;
using System.Collections;

public class NFWebConnector : MonoBehaviour {
    public int _rc = -100;
    public string _data = string.Empty;

    public int[] Rank = new int[5];
    public int[] Highscores = new int[5];

    public void QueryCenterTables(int score) {
        string connectionURI = "http://scores.example/nf_20130820/up.php";

        // Resets every slot to -1, so ranks that the reply leaves out still read as -1.
        Rank = new int[]{ -1, -1, -1, -1, -1 };
        Highscores = new int[] { -1, -1, -1, -1, -1 };

        WWWForm form = new WWWForm();
        form.AddField("dvd", SystemInfo.deviceUniqueIdentifier);
        form.AddField("scr", score);

        WWW www = new WWW(connectionURI, form);
        StartCoroutine(WaitForRequest(www)); 
    }

    public void QueryBottomTables(int score) {
        string connectionURI = "http://scores.example/nf_20130820/upBtm.php";

        Rank = new int[] { -1, -1, -1, -1, -1 };
        Highscores = new int[] { -1, -1, -1, -1, -1 };

        WWWForm form = new WWWForm();
        form.AddField("dvd", SystemInfo.deviceUniqueIdentifier);
        form.AddField("scr", score);

        WWW www = new WWW(connectionURI, form);
        StartCoroutine(WaitForRequest(www));
    }

    public void QueryTestConnection() {
        string connectionURI = "http://scores.example/nf_20130820/vXtL.php";

        WWWForm form = new WWWForm();
        form.AddField("xcv", GlobalConfig.GameVersion);

        WWW www = new WWW(connectionURI, form);
        StartCoroutine(TestConnection(www));
    }

    IEnumerator WaitForRequest(WWW www) {
        yield return www;

        // check for errors
        if (www.error == null) {
            _data = www.text;

            string[] data = _data.Split(new string[] { "<br>" }, System.StringSplitOptions.RemoveEmptyEntries);

            _rc = int.Parse(data[0]);//-1 or 1, if -1: Denotes an error, 1: Denotes success
            if (_rc == 1) {
                // After the status, entries come in rank, score pairs; i steps 0, 2, ... 8, so at
                // most five pairs fill slots 0 to 4, and a pair is read only if its score entry
                // exists. For the reply 1<br>3<br>500<br>7<br>420, slot 0 gets rank 3 and score
                // 500, and slot 1 gets 7 and 420.
                for (int i = 0; i + 2 < data.Length && i < 10; i += 2) {
                    int rankIndex = i + 1;
                    int scoreIndex = rankIndex + 1;

                    int j = i / 2;

                    Rank[j] = int.Parse(data[rankIndex]);
                    Highscores[j] = int.Parse(data[scoreIndex]);
                }
            }
        }
        else {
			_rc = -99;
        }     
    }

    IEnumerator TestConnection(WWW www) {
        yield return www;

        // check for errors
        if (www.error == null) {
            _data = www.text;

            string[] data = _data.Split(new string[] { "<br>" }, System.StringSplitOptions.RemoveEmptyEntries);

            _rc = int.Parse(data[0]);//-1 or 1, if -1: Denotes an error, 1: Denotes success
        }
        else {
			_rc = -99;
        }
    }
}
