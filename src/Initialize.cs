/*
 * Drives the Facebook login button. While online it hooks logIn to the button's click, and it
 * watches the wrapper's connection value. The button image and click handling switch off when the
 * connection drops and back on when it returns. Clicking while not logged in opens the prompt in
 * Facebook mode with the shared FacebookItem.
 */
using UnityEngine;

public class Initialize : MonoBehaviour
{
    tk2dUIItem button;
    tk2dSprite image;
    public FacebookItem facebookItem;
    public GameObject prompt;
    Wrapper.InternetConnection lastConnection;

    void Awake()
    {
        image = GetComponentInChildren<tk2dSprite>();
    }


    void OnEnable()
    {
        if (Wrapper.Instance != null)
        {
            if(Wrapper.Instance.CheckInternetConnection())
            {
                if (button == null)
                {
                    button = MethodLibrary.FindUIItem(gameObject);
                }

                // Removing before adding keeps a single subscription even when OnEnable runs again
                // from Update.
                button.OnClick -= logIn;
                button.OnClick += logIn;
            }
        }
    }

    void OnDisable()
    {
        if (Wrapper.Instance != null)
        {
            if (Wrapper.Instance.CheckInternetConnection())
            {
                if (button == null)
                {
                    button = MethodLibrary.FindUIItem(gameObject);
                }

                button.OnClick -= logIn;
            }
        }
    }

    void Update()
    {
        // Work happens only on frames where the connection value changed, not every frame.
        if (lastConnection != Wrapper.Instance.connection)
        {
            if (!Wrapper.Instance.CheckInternetConnection())
            {
                image.gameObject.SetActive(false);
                if (button != null)
                {
                    button.enabled = false;
                }
            }
            else
            {
                image.gameObject.SetActive(true);
                if (button != null)
                {
                    button.enabled = true;
                }
                // Calling OnEnable here finds the button if needed and hooks the click when the
                // connection comes back.
                OnEnable();
            }
        }
        lastConnection = Wrapper.Instance.connection;

    }

    void logIn()
    {

        // When already logged in, the click does nothing.
        if (!FB.IsLoggedIn)
        {
            prompt.SetActive(true);
            prompt.GetComponent<FacebookPrompt>().FacebookStart(facebookItem);
        }
    }




}
