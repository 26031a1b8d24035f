/*
 * Button that opens the share prompt in share mode. ShareFeed is subscribed to the button's click
 * while enabled and removed when disabled.
 */
using UnityEngine;

public class Share : FacebookButton {

    public SharePrompt prompt;

	
	public override void Start () {
		
		base.Start();
	}
	

	
	public override void Update () {
		
		base.Update();
	}


    void OnEnable()
    {
        FindButton();
        button.OnClick += ShareFeed;
    }

    void OnDisable()
    {
        FindButton();
        button.OnClick -= ShareFeed;
    }

    void ShareFeed()
    {
        prompt.gameObject.SetActive(true);
        prompt.InIt(SharePrompt.ShareState.Share);
    }


}
