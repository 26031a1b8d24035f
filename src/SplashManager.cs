/*
 * Spawns background ninjas on the splash screen: large and small ninjas each on their own random 1
 * to 5 second timer, and now and then a thief, large or small at even odds, on a 3 to 15 second
 * timer. When the thief timer expires and no SplashMovement object is left, the manager spawns the
 * thief and enters the Thief state. That state holds the thief timer at zero until every
 * SplashMovement object is gone again. Each spawn hands the new object's SplashMovement a target
 * and an exit target.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour {

    public GameObject largePrefab;
    public GameObject smallPrefab;
    public GameObject thiefPrefab;
    public GameObject smallThiefPrefab;

    public GameObject largeParentGameObject;
    public GameObject smallParentGameObject;

    public GameObject[] largePositions;
    public GameObject[] smallPositions;
    public GameObject[] thiefPositions;
    public GameObject[] smallThiefPositions;

    public GameObject[] largeSpawnPoints;
    public GameObject[] smallSpawnPoints;
    public GameObject[] thiefSpawnPoints;
    public GameObject[] smallThiefSpawnPoint;

    Vector2 range = new Vector2(1, 5);

    float l_Progress;
    float l_SpawnTime;

    float s_Progress;
    float s_SpawnTime;

    float t_Progress;
    float t_SpawnTime;

    enum SpawnState {
        Ninja, Thief
    };

    SpawnState spawnState;

    void Start() {
        l_SpawnTime = newTime();
        s_SpawnTime = newTime();

        t_SpawnTime = newTime(3);
    }

	// Update is called once per frame
	void Update () {

        t_Progress += Time.deltaTime;

        switch (spawnState) {
            case SpawnState.Ninja:
                if (l_Progress > l_SpawnTime) {
                    l_Progress = 0;
                    l_SpawnTime = newTime();
                    Spawn(largePrefab, largeSpawnPoints, largePositions);
                }

                if (s_Progress > s_SpawnTime) {
                    s_Progress = 0;
                    s_SpawnTime = newTime();
                    Spawn(smallPrefab, smallSpawnPoints, smallPositions);
                }

                // While the thief timer has expired, the large and small timers stop advancing, so
                // only the thief can appear until the scene is clear.
                if (t_Progress > t_SpawnTime) {
                    if (FindObjectsOfType(typeof(SplashMovement)).Length <= 0) {
                        int r = Random.Range(0, 2);
                        if (r > 0) {
                            Spawn(smallThiefPrefab, smallThiefSpawnPoint, smallThiefPositions);
                        }
                        else {
                            Spawn(thiefPrefab, thiefSpawnPoints, thiefPositions);
                        }
                        spawnState = SpawnState.Thief;
                    }
                }
                else {
                    l_Progress += Time.deltaTime;
                    s_Progress += Time.deltaTime;
                }

                break;
            case SpawnState.Thief:
                t_Progress = 0;

                if (FindObjectsOfType(typeof(SplashMovement)).Length <= 0) {
                    spawnState = SpawnState.Ninja;
                }
                break;
            default:
                break;
        }
	}

    void Spawn(GameObject ninja, GameObject[] spawnPos, GameObject[] targets) {
        int randomPosition = Random.Range(0, spawnPos.Length);

        GameObject gObj = (GameObject)Instantiate(ninja, spawnPos[randomPosition].transform.localPosition, spawnPos[randomPosition].transform.rotation);

        // Prefabs whose name contains Small go under the small parent.
        if (ninja.name.Contains("Small")) {
            gObj.transform.parent = smallParentGameObject.transform;
        }
        else {
            gObj.transform.parent = largeParentGameObject.transform;
        }

        SplashMovement m = gObj.GetComponent<SplashMovement>();
        // targets holds two entries per spawn point, the target and then the exit: spawn point 1
        // uses targets[2] and targets[3], so targets needs twice as many entries as spawnPos.
        m.target = targets[randomPosition * 2];
        m.exitTarget = targets[randomPosition * 2 + 1];

    }

    float newTime()  {
        return Random.Range(range.x, range.y);
    }

    /// <summary>
    /// Scales both bounds, so a multiplier of 3 gives 3 to 15 seconds.
    /// </summary>
    float newTime(int multiplier) {
        return Random.Range(range.x * multiplier, range.y * multiplier);
    }

    

}
