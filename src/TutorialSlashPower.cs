/*
 * Tutorial slash time warp that sends a ninja along a list of node positions and reports when it
 * reaches the end. PassPath fills v_pos from a node path and starts the effect. While b_started,
 * each Update either extends the path while slash time remains or spawns the seeker and steers it
 * point to point. The power button is off while this runs, and finishing, an empty path or an
 * abort sets the manager's b_doneSlashTimewarp.
 */
using UnityEngine;

public class TutorialSlashPower : SlashTimeWarpManager {
	
	private TutorialPowerManager manager;
	public tk2dUIItem button;
	public bool show = true;
	
	/// <summary>
	/// Starts true, so Complete() reports true until a slash begins.
	/// </summary>
	private bool complete = true;
	
	public void Awake () {
		manager = transform.parent.GetComponent<TutorialPowerManager> ();
	}
	
	public override void Start () {
		if (!show) {
			base.Start ();
		}
	}
	
	public override void Update () {
		
		if (b_started) {
			
			if (button != null && button.enabled) {
				button.enabled = false;
			}
			
			if (manager._f_slashTimewarpTime > 0) {
				CreateNewPath ();
			} else {
				
				CreateSeeker();
				if (b_started) {
					FollowPath();
				}
			}		
			
		} else {
			if (button != null && !button.enabled) {
				button.enabled = true;
			}
		}
	}
	
	public override void TriggerSpecialEffect ()
	{
		
		if (!show) {
			base.TriggerSpecialEffect ();
			
			transform.parent.parent.GetComponent<TutorialPlayerSlash> ().FirstSlash ();
		}
		
		complete = false;
		
	}
	
	public override void CreateSeeker ()
	{
		if (b_new) {
			if (v_pos.Count > 0) {
				g_ninjaSpawned = (GameObject)Instantiate (g_ninjaToSpawn, (Vector3)v_pos [i_tracepos], Quaternion.identity);
				g_ninjaTracked = g_ninjaSpawned.GetComponent<Ninja> ();
				g_ninjaTracked.SetDirection (GetDirection ());
			} else {
				b_started = false;
				
				manager.b_doneSlashTimewarp = true;
			}
			
			b_new = false;
		}
	}
	
	public override void FollowPath ()
	{
		// Once within 50 units, the index skips every point closer than 10 units. For example, at
		// (0,0) with targets (30,0), (5,0), (200,0) it moves on to (200,0).
		if (Vector2.Distance (g_ninjaTracked.transform.position, v_pos[i_tracepos]) < 50f) {
			
			do {
				i_tracepos++;
			} while (i_tracepos < v_pos.Count && Vector2.Distance(g_ninjaTracked.transform.position, v_pos[i_tracepos]) < 10);
			
			if (i_tracepos < v_pos.Count) {
				g_ninjaTracked.SetDirection (GetDirection ());
			} else {

				complete = true;
				
				Destroy (g_ninjaSpawned);
				b_started = false;
				
				manager.b_doneSlashTimewarp = true;
				
			}
		}
	}
	
	public void PassPath (Node[] path)
	{
		
		complete = false;
		
		base.TriggerSpecialEffect ();
		
		for (int i = 0; i < path.Length; i++) {
			v_pos.Add (new Vector2 (path [i].transform.position.x, path [i].transform.position.y));
		}
		
	}

	public bool Complete ()
	{
		return complete;
	}
	
	public override void Abort ()
	{
		base.Abort ();
		
		manager.b_doneSlashTimewarp = true;
		
	}
}
