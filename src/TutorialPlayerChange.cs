using UnityEngine;

public class TutorialPlayerChange : TutorialPlayerSpawn {

	private ChangeNinjaInteraction change;
	
	public override void Awake ()
	{
		base.Awake ();
	}
	
	public void Start () {
		change = buildings [0].GetComponent<ChangeNinjaInteraction> ();
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
	}

	/// <summary>
    /// Overriden from the TutorialPlayerSpawn class, just need to check for change ninja interactions rather than spawns
    /// </summary>
	public override void Update () {
		if (!complete) {
			if(change.Complete()) {
				complete = true;
				tp_progress.Activity(true);
			}
		}
	}
}
