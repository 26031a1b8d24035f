/*
 * Drives one store entry: it shows the price, checks each frame whether Wrapper's discipline
 * covers the cost, shows the unlocked label and disables the button once unlocked, and opens the
 * shared purchase prompt when clicked while still locked.
 */
using UnityEngine;

public class StoreContainer : MonoBehaviour {
    bool unlocked;
    bool canAfford = true;
    Wrapper wrapper;
    tk2dUIItem unlockButton;
    public tk2dTextMesh priceText;
    public tk2dTextMesh unlockedText;
    GameObject prompt;
    public tk2dSprite image;
    bool canBuyAgain;
    // Defines what purchase it is, Ninja, Power, Level
    int contentIndex = 0;
    /// <summary>
    /// Values above 10000 count as unset and trigger a warning in OnEnable.
    /// </summary>
    public int contentID = 99999;
    public int cost = 1000;

	public bool Unlocked 
    {
		get 
        {
			return unlocked;
		}

		set 
        {
			unlocked = value;
		}
	}

    public bool CanAfford
    {
        get
        {
            return canAfford;
        }
    }

    public tk2dUIItem UnlockButton
    {
        get
        {
            return unlockButton;
        }
    }

    void Awake()
    {
        prompt = GameObject.FindGameObjectWithTag("Prompt");
    }

    void Start()
    {
        wrapper = GameObject.FindGameObjectsWithTag("Global Wrapper")[0].GetComponent<Wrapper>();

        if (priceText != null)
        {
            priceText.text = "X" + cost.ToString();
            priceText.Commit();
        }
    }

    void OnEnable()
    {
        if (contentID > 10000)
        {
            Debug.LogWarning("Store Containter ID not set : " + gameObject.name);
        }
        
        if(unlockButton == null) 
        {
            // OnEnable runs before Start, so the button is looked up here.
            unlockButton = gameObject.GetComponentInChildren<tk2dUIItem>();
        }
        // Paired with the removal in OnDisable so re-enabling does not add a second handler.
        unlockButton.OnClickUIItem += ButtonHit;
    }

    void OnDisable()
    {
        unlockButton.OnClickUIItem -= ButtonHit;
    }

    public void Update()
    {
        int discipline = wrapper.Discipline;
        // Recomputed every frame so the flag follows discipline changes from purchases.
        if (discipline >= cost)
        {
            canAfford = true;
        }
        else
        {
            canAfford = false;
        }

        if (!unlocked)
        {
            if (unlockedText.gameObject.activeSelf)
            {
                unlockedText.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!unlockedText.gameObject.activeSelf)
            {
                unlockedText.gameObject.SetActive(true);
            }
            unlockButton.enabled = false;
        }
    }

    public void ButtonHit(tk2dUIItem item)
    {
        if (!Unlocked)
        {
            prompt.SetActive(true);
            Prompt p = prompt.GetComponent<Prompt>();
            // The prompt receives this container and carries out the purchase from here.
            p.StoreStart(this);
        }
    }
}
