/*
 * Button that opens the share prompt in invite mode. InviteFriends is subscribed to the button's
 * click while enabled and removed when disabled.
 */
using UnityEngine;

public class Invite : FacebookButton {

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
        button.OnClick += InviteFriends;
    }

    void OnDisable()
    {
        FindButton();
        button.OnClick -= InviteFriends;
    }

    public void InviteFriends()
    {
        prompt.gameObject.SetActive(true);
        prompt.InIt(SharePrompt.ShareState.Inivte);
    }
}
