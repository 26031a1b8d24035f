/*
 * Opens the in-app menu. A click on this object's tk2dUIItem deactivates each active entry of
 * menuComponents and then activates inAppObject. Awake publishes the instance through the static
 * Instance property, which InApp reads to share menuComponents.
 */
using UnityEngine;

/// <summary>
/// Simple button which toggles the InAppMenu
/// </summary>
public class InAppToggle : MonoBehaviour
{

    private static InAppToggle instance;
    private tk2dUIItem button;
    public GameObject inAppObject;
    public GameObject[] menuComponents;

    public static InAppToggle Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // The button is fetched here, on first enable, and kept so that OnDisable can unsubscribe
        // from the same item.
        if (button == null)
        {
            button = GetComponent<tk2dUIItem>();
        }
        button.OnClick += OpenMenu;
    }

    private void OnDisable()
    {
        if (button != null)
        {
            button.OnClick -= OpenMenu;
        }
    }

    private void OpenMenu()
    {
        for (int i = 0; i < menuComponents.Length; i++)
        {
            if (menuComponents[i].activeSelf)
            {
                menuComponents[i].SetActive(false);
            }
        }
        inAppObject.SetActive(true);
    }
}
