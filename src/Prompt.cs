/*
 * A confirmation dialog with two modes: a social login prompt and a store purchase. FacebookStart
 * or StoreStart sets the mode and shows the matching parts. In Store mode, Update refreshes the
 * amount and total price every frame. Confirm either logs in or buys through Wrapper; Confirm and
 * Cancel then hide the dialog and reshow the store. OnEnable and OnDisable add and remove the
 * button handlers, so those handlers come off each time the dialog closes.
 */
using UnityEngine;

public class Prompt : MonoBehaviour {

    public tk2dUIItem cancel;
    public tk2dUIItem confirm;

    public AffordText canAfford;

    public tk2dUIItem increase;
    public tk2dUIItem decrease;
    public tk2dTextMesh amountText;
    public tk2dTextMesh descriptionText;
    public tk2dTextMesh priceText;
    public tk2dTextMesh confirmText;

    public tk2dSprite itemImage;

    /// <summary>
    /// The purchase count: at least 1, and Increase keeps it plus the number already owned at 20 or
    /// below.
    /// </summary>
    private int amount = 1;
    private DescriptionLibrary library;

    public GameObject discipline;
    internal Vector3 originalDisciplinePos = new Vector3(29.5f, -372.5f, 0f);
    internal Vector3 newDisciplinePos = new Vector3(-70f, -372.5f, 0f);

    private int totalCost;

    internal enum ConfirmState {
        Store,
        Facebook
    }
    /// <summary>
    /// Facebook is the mode in force until StoreStart switches it.
    /// </summary>
    internal ConfirmState confirmState = ConfirmState.Facebook;
    private StoreContainer container;

    internal FacebookItem facebookItem;
    public GameObject store;
	// Use this for initialization
	public virtual void Start () {
        // DescriptionLibrary must sit on the same object. The object then deactivates itself, so
        // the dialog stays hidden until a caller activates it.
        library = GetComponent<DescriptionLibrary>();
        gameObject.SetActive(false);
	}

    public virtual void Update()
    {
        if (discipline.activeSelf)
        {
            switch (confirmState)
            {
                case ConfirmState.Facebook:
                    discipline.transform.localPosition = new Vector3(0f, 0f, -100f);
                    break;

                case ConfirmState.Store:
                    discipline.transform.localPosition = newDisciplinePos;
                    // Only content that can be bought again shows an amount. container must
                    // already be set by StoreStart, or this throws.
                    if (Wrapper.Instance.CanPurchaseAgain(container.contentID))
                    {
                        if (amount >= 1)
                        {
                            int i = container.contentID - 100;
                            // For example, a cost of 30 with an amount of 3 gives a totalCost of
                            // 90, shown as "X90".
                            totalCost = container.cost * amount;
                            priceText.text = "X" + totalCost.ToString();
                            priceText.Commit();

                        }

                        amountText.text = "X" + amount.ToString();
                        amountText.Commit();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Login mode hides the price row (priceText's parent) and the item image, and shows the
    /// confirm text.
    /// </summary>
    public virtual void FacebookStart(FacebookItem facebookItem)
    {
        confirmState = ConfirmState.Facebook;
        this.facebookItem = facebookItem;

        descriptionText.anchor = TextAnchor.LowerCenter;
        descriptionText.text = library.GetDescription();
        descriptionText.Commit();

        if(priceText.transform.parent.gameObject.activeSelf) {
            priceText.transform.parent.gameObject.SetActive(false);
        }

        if (!confirmText.gameObject.activeSelf)
        {
            confirmText.gameObject.SetActive(true);

        }
        itemImage.gameObject.SetActive(false);
    }

    public void StoreStart(StoreContainer container) {
        // The store is hidden while the dialog is up; Confirm and Cancel bring it back.
        if (store.activeSelf)
        {
            store.SetActive(false);
        }
        confirmState = ConfirmState.Store;
        this.container = container;


        // The amount starts at 1 here. Increase and Decrease are subscribed here and removed again
        // in OnDisable.
        if (Wrapper.Instance.CanPurchaseAgain(container.contentID))
        {
            amount = 1;
            amountText.gameObject.SetActive(true);
            increase.gameObject.SetActive(true);
            decrease.gameObject.SetActive(true);
            increase.OnClick += Increase;
            decrease.OnClick += Decrease;
        }
        else
        {
            amountText.gameObject.SetActive(false);
            increase.gameObject.SetActive(false);
            decrease.gameObject.SetActive(false);
        }
        descriptionText.anchor = TextAnchor.MiddleCenter;
        descriptionText.text = library.GetDescription(container.contentID);
        descriptionText.Commit();

        if (!priceText.transform.parent.gameObject.activeSelf)
        {
            priceText.transform.parent.gameObject.SetActive(true);
        }
        // The price starts at a single unit's cost; Update scales it by the amount afterwards.
        totalCost = container.cost;
        priceText.text = "X" + totalCost.ToString();
        priceText.Commit();

        if (confirmText.gameObject.activeSelf)
        {
            confirmText.gameObject.SetActive(false);
        }

        if (!itemImage.gameObject.activeSelf)
        {
            itemImage.gameObject.SetActive(true);

        }
        itemImage.SetSprite(container.image.spriteId);
    }

    public virtual void OnEnable()
    {
        confirm.OnClick += Confirm;
        cancel.OnClick += Cancel;
    } 

    /// <summary>
    /// Besides unsubscribing, this puts the discipline object back where Update moved it.
    /// </summary>
    public virtual void OnDisable()
    {
        confirm.OnClick -= Confirm;
        cancel.OnClick -= Cancel;
        discipline.transform.localPosition = originalDisciplinePos;

        increase.OnClick -= Increase;
        decrease.OnClick -= Decrease;
    }

    public virtual void OnDestroy()
    {
        confirm.OnClick -= Confirm;
        cancel.OnClick -= Cancel;
        discipline.transform.localPosition = originalDisciplinePos;
    }

    public virtual void Confirm()
    {
        switch(confirmState) {
            case ConfirmState.Facebook:
                    facebookItem.Login();
                    gameObject.SetActive(false);
                break;
            case ConfirmState.Store:
                // A purchase needs three things: the container's CanAfford, enough Discipline for
                // totalCost, and the content not yet unlocked.
                if (container.CanAfford && Wrapper.Instance.Discipline >= totalCost && !container.Unlocked)
                {
                    bool notEnoughUpgrades = Wrapper.Instance.PurchaseContent(container.contentID, container.cost, amount);

                    // Only a false result marks the content as unlocked and shows its unlocked
                    // text. The purchase sound plays either way.
                    if (!notEnoughUpgrades)
                    {
                        container.Unlocked = true;
                        container.unlockedText.gameObject.SetActive(true);
                    }

                    SFXController.Instance.Play_Purchase();
                }
                else
                {
                    if (canAfford != null) canAfford.InIt();
                    Debug.Log("Not Enough Discipline!");
                }
                // Both outcomes close the dialog and reshow the store.
                gameObject.SetActive(false);
                store.SetActive(true);
                break;
        }

    }

    public virtual void Cancel()
    {
        if(container != null) {
            container = null;
        }
        gameObject.SetActive(false);
        // The store is reopened only in Store mode; a cancelled login just closes.
        if(confirmState == ConfirmState.Store) store.SetActive(true);

    }

    private void Increase() {
        amount++;
        // unlockedPowers is indexed by contentID - 100. For example, with 18 owned, an amount of 2
        // steps to 3; 3 + 18 = 21, so it drops back to 2.
        if (amount + Wrapper.Instance.unlockedPowers[container.contentID - 100] >= 21)
        {
            amount--;
        }
    }
    private void Decrease() {
        amount--;
        // Keeps the amount from falling below 1.
        if (amount <= 0) amount  = 1;
    }
}
