/*
 * Places the prefab for the level chosen in Wrapper under this object the first time it is
 * enabled.
 */
using UnityEngine;

public class SpawnLevel : MonoBehaviour 
{
    public GameObject[] levels;

    bool completed;

    void OnEnable()
    {
        if (Wrapper.Instance != null)
        {
            // completed makes later re-enables keep the level already spawned.
            if (!completed)
            {
                int index = Wrapper.Instance.CurrentLevel;
                GameObject spawnLevel = null;
                spawnLevel = (GameObject)Instantiate(levels[index], transform.position, transform.localRotation);

                if (spawnLevel != null)
                {
                    // Existing children are queued for destruction before the new instance is
                    // parented, so the loop cannot remove it.
                    if (transform.childCount > 0)
                    {
                        for (int i = 0; i < transform.childCount; i++)
                        {
                            Destroy(transform.GetChild(i).gameObject);
                        }
                    }
                    spawnLevel.transform.parent = transform;
                }
                else
                {
                    Debug.LogError("NO LEVEL IS BEING SPAWNED!!!!! ALL IS LOST!!!!");
                }

                completed = true;
            }
        }
        else
        {
            Debug.LogError("No Game Wrapper Found!");
        }
    }
}
