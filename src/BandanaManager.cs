/*
 * Shows bandana markers under a ninja so their pattern matches an enemy's remaining health. Awake
 * takes the three markers from children by name, replacing any inspector values, and finds the
 * Ninja on the root object. In Start non-enemies have their side markers hidden, while enemies are
 * synced at once and again every frame in Update.
 */
using UnityEngine;

public class BandanaManager : MonoBehaviour {
    private Ninja ninja;

    public GameObject centerPos;
    public GameObject rightPos;
    public GameObject leftPos;

    void Awake() {
        // Names are tested Center, then Right, then Left, so a child whose name contains both
        // Center and Right counts as center; a later child of the same kind replaces an earlier
        // one.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.name.Contains("Center"))
            {
                Center(child);
            } else if(child.name.Contains("Right")) {
                Right(child);
            } else if(child.name.Contains("Left")) {
                Left(child);
            }
        }

        ninja = transform.root.GetComponent<Ninja>();
    }

	// Use this for initialization
	void Start () {
        // For non-enemies only the side markers are hidden; the center marker keeps its current
        // state.
        if (!ninja.b_isEnemy)
        {
            leftPos.SetActive(false);
            rightPos.SetActive(false);
        }
        else
        {
            BandanaManagement();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Destroy takes effect later, so BandanaManagement still runs this frame.
        if (transform.parent == null)
        {
            Destroy(gameObject);
        }
        BandanaManagement();
	}

    public void BandanaManagement()
    {
        if (ninja.b_isEnemy)
        {
            // Health 1 shows the center, 2 the left and right pair, 3 all three; any other value
            // leaves the markers as they are.
            switch (ninja.i_enemyHealth)
            {
                case 1:
                    //Everthing off, the Center activated.
                    ToggleLeft(false);
                    ToggleCenter(true);
                    ToggleRight(false);
                    break;

                case 2:
                    //Left and right on, everything else off.
                    ToggleLeft(true);
                    ToggleCenter(false);
                    ToggleRight(true);
                    break;

                case 3:
                    ToggleLeft(true);
                    ToggleCenter(true);
                    ToggleRight(true);
                    break;
            }
        }
    }

    private void ToggleCenter(bool toggle)
    {
        // SetActive is called only when the state actually changes.
        if (centerPos.activeSelf != toggle)
        {
            centerPos.SetActive(toggle);
        }
    }

    private void ToggleRight(bool toggle)
    {
        if (rightPos.activeSelf != toggle)
        {
            rightPos.SetActive(toggle);
        }
    }

    private void ToggleLeft(bool toggle)
    {
        if (leftPos.activeSelf != toggle)
        {
            leftPos.SetActive(toggle);
        }
    }

    private void Center(GameObject center)
    {
        centerPos = center;
    }

    private void Right(GameObject right)
    {
        rightPos = right;
    }

    private void Left(GameObject left)
    {
        leftPos = left;
    }

}
