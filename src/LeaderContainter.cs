/*
 * Shows a leaderboard panel that fetches scores for one of two game modes through a spawned
 * NFWebConnector and writes them into rank and score text meshes. Enabling the component runs
 * Quary, and Update then checks the connector's _rc each frame, fills the rows once and destroys
 * the connector. The connection state is shared through Wrapper.Instance. A reconnect click spawns
 * a connector for a connection test, and success sets the state to Connected and queries again.
 */
using UnityEngine;

public class LeaderContainter : MonoBehaviour {

    public GameObject content;
    public GameObject noInternet;

    private enum GameMode
    {
        Center = 0,
        Bottom
    }

    /// <summary>
    /// Starts at Center; ChangeMode flips between the two values, which pick both the table queried
    /// and the title shown.
    /// </summary>
    private GameMode mode = GameMode.Center;

    /// <summary>
    /// Number of rows filled; ranks, scores and the connector's Rank and Highscores must each hold
    /// at least this many entries, or Update indexes out of range.
    /// </summary>
    internal int entryNumber = 5;

    public tk2dUIItem reconnect;

    public tk2dUIItem [] modeChanger;

    public tk2dTextMesh [] ranks;
    public tk2dTextMesh [] scores;
    public tk2dTextMesh playerEntryObject;
    public tk2dTextMesh gameModeText;

    private NFWebConnector server;
    public GameObject serverPrefab;

    /// <summary>
    /// Makes sure the rows are written only once per query; Quary, Connect and OnDisable reset it.
    /// </summary>
    private bool pulled;

    void OnEnable() {
        Quary();
        if (reconnect != null)
            reconnect.OnClick += Connect;

        if (modeChanger != null)
        {
            for (int i = 0; i < modeChanger.Length; ++i)
                modeChanger[i].OnClick += ChangeMode;
        }
    }

    void OnDisable() {
        pulled = false;
        if (reconnect != null)
            reconnect.OnClick -= Connect;
        // A later OnEnable then starts over with a fresh query instead of reading this connector.
        if (server != null)
            Destroy(server.gameObject);

        if (modeChanger != null)
        {
            for (int i = 0; i < modeChanger.Length; ++i)
                modeChanger[i].OnClick -= ChangeMode;
        }
    }

    // Update is called once per frame
    void Update() {
        if (server != null)
        {
            switch (Wrapper.Instance.connection)
            {
                case Wrapper.InternetConnection.Connected:
                    // An _rc of 1 counts as success and -99 as failure; any other value leaves the
                    // connector in place and is checked again next frame.
                    if (server._rc == 1)
                    {
                        Wrapper.Instance.connection = Wrapper.InternetConnection.Connected;
                        if (!pulled)
                        {
                            pulled = true;
                            for (int i = 0; i < entryNumber; ++i)
                            {
                                // A score of zero or less marks the player's own row: -120 is
                                // negated to 120 for display, and the player marker moves to that
                                // row's height.
                                if (!(server.Highscores[i] > 0))
                                {
                                    server.Highscores[i] *= -1;
                                    playerEntryObject.transform.localPosition = new Vector3(playerEntryObject.transform.localPosition.x, ranks[i].transform.parent.localPosition.y, this.transform.localPosition.z);
                                }
                                ranks[i].text = server.Rank[i] + ":";
                                scores[i].text = server.Highscores[i].ToString();
                                ranks[i].Commit();
                                scores[i].Commit();
                            }
                            // Once the connector is destroyed, Unity's null check on server fails,
                            // so Update stops polling.
                            Destroy(server.gameObject);
                        }
                    }
                    else if (server._rc == -99)
                    {
                        Destroy(server.gameObject);
                        Wrapper.Instance.connection = Wrapper.InternetConnection.Disconnected;
                    }
                    break;
                case Wrapper.InternetConnection.Disconnected:

                    // In the Disconnected state the connector comes from Connect's test, so
                    // success only flips the state and calls Quary for real data.
                    if (server._rc == 1)
                    {
                        Wrapper.Instance.connection = Wrapper.InternetConnection.Connected;
                        Destroy(server.gameObject);
                        Quary();
                    }
                    else if (server._rc == -99)
                    {
                        Destroy(server.gameObject);
                        Wrapper.Instance.connection = Wrapper.InternetConnection.Disconnected;
                    }
                    break;
            }
        }
    }

    void Quary() {
        if (Wrapper.Instance != null)
        {
            switch (Wrapper.Instance.connection)
            {
                case Wrapper.InternetConnection.Connected:
                    content.SetActive(true);
                    noInternet.SetActive(false);
                    pulled = false;
                    // Any earlier connector is removed so only one result source is polled.
                    if (server != null)
                        Destroy(server.gameObject);
                    GameObject g = (GameObject)Instantiate(serverPrefab, Vector3.zero, Quaternion.identity);
                    server = g.GetComponent<NFWebConnector>();
                    switch (mode)
                    {
                        case GameMode.Center:
                            gameModeText.text = "Surrounded";
                            gameModeText.Commit();
                            // highScore[0] goes with the Center table and highScore[1] with the
                            // Bottom table.
                            server.QueryCenterTables(Wrapper.Instance.highScore[0]);
                            break;
                        case GameMode.Bottom:
                            gameModeText.text = "Last Stand";
                            gameModeText.Commit();
                            server.QueryBottomTables(Wrapper.Instance.highScore[1]);
                            break;
                    }
                    break;
                case Wrapper.InternetConnection.Disconnected:
                    content.SetActive(false);
                    noInternet.SetActive(true);
                    break;
            }
        }
    }

    public void ChangeMode() {
        switch (mode)
        {
            case GameMode.Center:
                mode = GameMode.Bottom;
                break;
            case GameMode.Bottom:
                mode = GameMode.Center;
                break;
        }
        // Quary resets pulled, so the new mode's table is written even if the old one was already
        // shown.
        Quary();
    }

    public void Connect() {
        pulled = false;
        GameObject g = (GameObject)Instantiate(serverPrefab, Vector3.zero, Quaternion.identity);
        server = g.GetComponent<NFWebConnector>();
        // Update reads this test's result through the Disconnected branch.
        server.QueryTestConnection();
    }
}
