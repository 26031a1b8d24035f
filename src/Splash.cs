/*
 * Runs the splash screen: Start attaches a VersionControl and starts its query, and SplashClicked
 * is called either when the splash item is released or when startTime seconds have passed.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

    tk2dUIItem splash;
    VersionControl control;

    float progress;

    public float startTime = 90.0f;

    void Awake() {
        splash = GetComponent<tk2dUIItem>();
    }

	// Use this for initialization
	void Start () {
        control = gameObject.AddComponent<VersionControl>();
        control.Query();
	}
	
	// Update is called once per frame
	void Update () {
        progress += Time.deltaTime;
        if (progress > startTime) {
            SplashClicked();
        }
	}

    void OnEnable() {
        if (splash == null)
            splash = GetComponent<tk2dUIItem>();

        splash.OnRelease += SplashClicked;
    }

    void OnDestroy() {
        splash.OnRelease -= SplashClicked;
    }

    void SplashClicked() {
        // A result of 99 quits the application; otherwise -99 marks the connection as
        // disconnected, any other value marks it as connected, and the menu is loaded.
        if (control._rc != 99) {
            if (control._rc == -99) {
                Wrapper.Instance.connection = Wrapper.InternetConnection.Disconnected;
            }
            else {
                Wrapper.Instance.connection = Wrapper.InternetConnection.Connected;
            }

            LoadManager.Instance.LoadLevel("Menu");
        }
        else {
            Application.Quit();
        }
    }
}
