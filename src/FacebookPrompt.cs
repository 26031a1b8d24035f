/*
 * Prompt variant used for Facebook login. FacebookStart switches the base prompt into its Facebook
 * confirm state and keeps the given FacebookItem. OnDisable does not call the base version: it
 * unhooks the confirm and cancel handlers and restores the discipline object's original local
 * position. The other overrides only forward to the base.
 */
using UnityEngine;

public class FacebookPrompt : Prompt {


	
	
	public override void Start () {
		
		base.Start();
	}
	


    public override void Update()
    {
        base.Update();
    }

	

	public override void FacebookStart(FacebookItem facebookItem) {

        confirmState = Prompt.ConfirmState.Facebook;

        this.facebookItem = facebookItem;
}

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        confirm.OnClick -= Confirm;
        cancel.OnClick -= Cancel;
        discipline.transform.localPosition = originalDisciplinePos;

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Confirm()
    {
        base.Confirm();
    }

    public override void Cancel()
    {
        base.Cancel();
    }
}
