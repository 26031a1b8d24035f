/*
 * Drives the in-app purchase panel. The three bundle buttons work as a single choice held in
 * selectedIndex. Confirm starts a purchase of the matching entry of Unibiller.AllPurchasableItems.
 * Cancel clears the choice, hides the panel and reactivates the first menu component it shares
 * with InAppToggle. Click handlers are attached in OnEnable and detached in OnDisable, so they
 * only fire while the panel is active. After each change Toggle pushes Selected or Not_Selected to
 * every bundle button, and each button tints itself in its own Update.
 */
using UnityEngine;

public class InApp : MonoBehaviour
{
    private GameObject[] menuComponents;
    public tk2dUIItem bundle1;
    public tk2dUIItem bundle2;
    public tk2dUIItem bundle3;
    public tk2dUIItem cancel;
    public tk2dUIItem confirm;
    private PurchasableItem[] items;
    public InAppButtonBehaviour[] bundles;

    private int selectedIndex = -1;
    private int invalidIndex = -1;

    // Use this for initialization
    private void Start()
    {
        // Reads InAppToggle.Instance, so that object's Awake must already have run; element 0 of
        // this shared array is reactivated on every Cancel.
        menuComponents = InAppToggle.Instance.menuComponents;
        items = Unibiller.AllPurchasableItems;
        transform.position = new Vector3(270, 460, transform.position.z);
        // Start ends in Cancel, so the panel hides itself right after initialising and waits for
        // InAppToggle to open it.
        Cancel();
    }

    private void OnEnable()
    {
        selectedIndex = invalidIndex;

        bundle1.OnClick += Bundle1;
        bundle2.OnClick += Bundle2;
        bundle3.OnClick += Bundle3;
        confirm.OnClick += Confirm;
        cancel.OnClick += Cancel;
    }

    private void OnDisable()
    {
        bundle1.OnClick -= Bundle1;
        bundle2.OnClick -= Bundle2;
        bundle3.OnClick -= Bundle3;
        confirm.OnClick -= Confirm;
        cancel.OnClick -= Cancel;
    }

    private void Confirm()
    {
        if (selectedIndex == invalidIndex)
        {
            Debug.Log("Nothing Selected");
        }
        else
        {
            Unibiller.initiatePurchase(items[selectedIndex]);
            Cancel();
        }
    }

    private void Cancel()
    {
        selectedIndex = invalidIndex;
        Toggle();
        gameObject.SetActive(false);
        menuComponents[0].SetActive(true);
    }

    private void Bundle1()
    {
        // Clicking the bundle that is already selected deselects it. For example, with 0 selected,
        // clicking bundle 2 gives 1, and clicking it again gives -1.
        if (!SelectedIndex(0))
        {
            selectedIndex = 0;
        }
        else
        {
            selectedIndex = invalidIndex;
        }
        Toggle();
    }

    private void Bundle2()
    {
        if (!SelectedIndex(1))
        {
            selectedIndex = 1;
        }
        else
        {
            selectedIndex = invalidIndex;
        }
        Toggle();
    }

    private void Bundle3()
    {
        if (!SelectedIndex(2))
        {
            selectedIndex = 2;
        }
        else
        {
            selectedIndex = invalidIndex;
        }
        Toggle();
    }

    private bool SelectedIndex(int index)
    {
        bool temp = false;
        if (selectedIndex == index)
        {
            temp = true;
        }
        return temp;
    }

    private void Toggle()
    {
        for (int i = 0; i < bundles.Length; i++)
        {
            if (i == selectedIndex)
            {
                bundles[i].Toggle(InAppButtonBehaviour.SelectedState.Selected);
            }
            else
            {
                bundles[i].Toggle(InAppButtonBehaviour.SelectedState.Not_Selected);
            }
        }
    }
}
