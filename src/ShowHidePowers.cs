/*
 * Controls a sliding panel of power buttons. A toggle object tweens between a lower and an upper
 * point, and every frame the power objects are stacked above the toggle's current height. A click
 * calls Show, which flips showState and tweens to the matching point, while Hide forces the panel
 * to the top. The toggle icon shows either an arrow rotated by direction or, in the Show state,
 * the chosen power's icon. Start fetches the tk2dUIItem and then calls OnEnable itself to
 * subscribe the click.
 */
using UnityEngine;

public class ShowHidePowers : MonoBehaviour {

    internal enum ShowState { Show, Hide }
    private static ShowHidePowers instance;
    public GameObject[] powerObjects;

    public GameObject toggleObject;
    private tk2dUIItem toggle;
    public tk2dSprite toggleSprite;
    public tk2dSprite iconSprite;

    public tk2dSpriteCollectionData propCollection;
    public tk2dSpriteCollectionData miscCollection;

    /// <summary>
    /// Starts as Hide, so the Show call in Start moves the panel to top and sets Show.
    /// </summary>
    internal ShowState showState = ShowState.Hide;

    /// <summary>
    /// Local tween targets for the toggle. Show picks top when the state is Hide and bottom when it
    /// is Show.
    /// </summary>
    private Vector3 top = new Vector3(30, 900, 0);
    private Vector3 bottom = new Vector3(30, 550, 0);

    private string hourGlass = "Hour Glass";
    private string swordGlass = "Hour Glass Sword";
    private string bombName = "Bomb Power Icon";
    private string arrow = "Change Arrow";

    private Vector3 hourGlassScale = new Vector3(0.2f, 0.2f, 1f);
    private Vector3 bombScale = new Vector3(0.1f, 0.1f, 1f);
    private Vector3 arrowScale = new Vector3(1f, 0.7f, 1f);

    private Vector3 toggleOffSet = new Vector3(30, 110, 0);
    private Vector3 powerOffset = new Vector3(40, 120, 0);

    private float time = 0.5f;

    private float arrowRotation = 90;

    public static ShowHidePowers Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        toggle = toggleObject.GetComponent<tk2dUIItem>();
        // Unity runs OnEnable before Start, when toggle was still null and nothing was subscribed,
        // so it is called again here.
        OnEnable();
        // Trace: Show moves the panel to top and sets the arrow to -90. ResetColor sets the arrow
        // sprite and +90, and the next line sets -90 again.
        Show();
        ResetColor();
        ArrowRotation(true);
    }

    private void OnEnable()
    {
        if (toggle != null)
        {
            toggle.OnClick += Show;
        }
    }
    private void OnDisable()
    {
        if (toggle != null)
        {
            toggle.OnClick -= Show;
        }
    }

    private void Update()
    {
        MoveChildren();
    }

    public void MoveChildren()
    {
        // Needs at least one power object. Example: toggle at y 550 puts power 0 at y 660 and
        // power 1 at 780, both at x 40 and z 0, so they follow the tween every frame.
        powerObjects[0].transform.localPosition = new Vector3(powerOffset.x, toggleObject.transform.localPosition.y + toggleOffSet.y, powerOffset.z);

        for (int i = 1; i < powerObjects.Length; i++)
        {
            powerObjects[i].transform.localPosition = new Vector3(powerOffset.x, powerObjects[i - 1].transform.localPosition.y + powerOffset.y, powerOffset.z);
        }
    }

    internal void Show()
    {
        Vector3 point = new Vector3();
        switch (showState)
        {
            case ShowState.Hide:
                point = top;
                ArrowRotation(true);
                showState = ShowState.Show;
                break;
            case ShowState.Show:
                point = bottom;
                showState = ShowState.Hide;
                // Going down replaces any selected-power icon with the grey arrow.
                ResetColor();
                break;
        }

        StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(toggleObject.transform, time, point, Vector3.one));
    }

    internal void Hide()
    {
        if (toggleObject.activeSelf)
        {
            // The tween is skipped when the MethodLibrary instance is null.
            if (MethodLibrary.Instance != null)
            {
                ArrowRotation(false);
                showState = ShowState.Show;
                StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(toggleObject.transform, time, top, Vector3.one));
            }
        }
    }

    public void ChangeColor(int index)
    {
        // Ignored in the Hide state, so choosing a power then leaves the toggle unchanged.
        if (showState == ShowState.Show)
        {
            toggleSprite.color = Color.green;
            iconSprite.transform.rotation = Quaternion.identity;
            iconSprite.color = Color.white;
            switch (index)
            {
                case 0:
                    iconSprite.SetSprite(propCollection, hourGlass);
                    iconSprite.scale = hourGlassScale;
                    break;
                case 1:
                    iconSprite.SetSprite(propCollection, bombName);
                    iconSprite.scale = bombScale;
                    break;
                case 2:
                    iconSprite.SetSprite(propCollection, swordGlass);
                    iconSprite.scale = hourGlassScale;
                    break;
                // Any other index hides the icon by scaling it to zero and leaves the previous
                // sprite assigned.
                default :
                    iconSprite.scale = Vector3.zero;
                    break;
            }
        }
    }
    public void ResetColor()
    {
        toggleSprite.color = Color.white;
        iconSprite.scale = arrowScale;
        iconSprite.color= Color.gray;
        iconSprite.SetSprite(miscCollection, arrow);
        ArrowRotation(false);
    }

    /// <summary>
    /// neg true gives -90 degrees about z and false gives +90. The rotation is set absolutely, not
    /// added to the current one.
    /// </summary>
    public void ArrowRotation(bool neg)
    {
        float temp = arrowRotation;
        if (neg)
        {
            temp *= -1;
        }
        Quaternion rot = Quaternion.identity;
        rot.eulerAngles = new Vector3(0, 0, temp);

        iconSprite.transform.rotation = rot;
    }

}
