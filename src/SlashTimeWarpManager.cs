/*
 * Records a drawn touch or mouse path while the slash-timewarp timer runs, then spawns a ninja at
 * the path's start and steers it point by point along the path. It flags the manager done when the
 * path is too short or has been walked to its end. Update acts only after TriggerSpecialEffect
 * resets the state: it stores a sample every 0.01 s until the shared timer reaches zero, then
 * spawns once and follows the path. Samples are scaled from screen pixels by the camera's
 * scaled-to-target resolution ratio.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlashTimeWarpManager : MonoBehaviour {

	internal const float F_STORE_POS_DELAY = 0.01f;

	public GameObject g_ninjaToSpawn;
	internal GameObject g_ninjaSpawned;
	internal Ninja g_ninjaTracked;
	public List<Vector2> v_pos;
	internal bool b_started;
	internal bool b_new;
	internal float f_store_pos_delay;
	internal int i_tracepos;
	internal Vector2 v_scaled_res, v_target_res, v_ratio_res;

	public virtual void Start()
	{
		this.v_scaled_res = Camera.mainCamera.GetComponent<tk2dCamera>().ScaledResolution;
		this.v_target_res = Camera.mainCamera.GetComponent<tk2dCamera>().TargetResolution;
		// For example, a scaled 960x640 over a target 480x320 gives a ratio of (2, 2).
		this.v_ratio_res = new Vector2(v_scaled_res.x / v_target_res.x, v_scaled_res.y / v_target_res.y);
	}

	void OnDisable()
	{
		Abort();
	}

	public virtual void TriggerSpecialEffect()
	{
		b_started = true;
		b_new = true;
		f_store_pos_delay = 0;
		i_tracepos = 0;
		
		if(v_pos != null)
		{
			v_pos.Clear();
		}
		else
		{
			v_pos = new List<Vector2>();
		}
	}

	public virtual Vector2 GetTouchPosition()
	{
		Vector2 v_returnpos = Vector2.zero;
		
		if(Input.touchCount > 0)
		{
			Touch t_touch = Input.touches[0];
			v_returnpos = t_touch.position;
		}
		else if(Input.GetMouseButton(0))
		{
			v_returnpos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		v_returnpos.x *= v_ratio_res.x;
		v_returnpos.y *= v_ratio_res.y;
		return v_returnpos;
	}

	public virtual void Update()
	{
		if(b_started)
		{
			if(SpecialEffectsManager.Instance._f_slashTimewarpTime > 0)
			{
				CreateNewPath();
			}
			else
			{
				CreateSeeker();
				if(b_started)
				{
					FollowPath();
				}
			}
		}
	}

	public virtual Vector2 GetDirection()
	{
		Vector2 v_return = Vector2.zero;
		v_return = new Vector2 (v_pos[i_tracepos].x - g_ninjaTracked.transform.position.x, v_pos[i_tracepos].y - g_ninjaTracked.transform.position.y);
		v_return.Normalize();
		return v_return;
	}

	public virtual void CreateNewPath()
	{
		f_store_pos_delay -= Time.deltaTime;
		
		if(f_store_pos_delay <= 0)
		{
			f_store_pos_delay = F_STORE_POS_DELAY;
			Vector2 v_touchpos = this.GetTouchPosition();
			// A zero position means there was no touch and no held button at this sample, so
			// nothing is stored.
			if(v_touchpos != Vector2.zero)
			{
				v_pos.Add(v_touchpos);
			}
		}
	}

	public virtual void CreateSeeker()
	{
		if(b_new)
		{
			// The path needs more than two samples. The first is dropped, and the ninja spawns at
			// the new first point, heading for the next.
			if(v_pos.Count > 2)
			{
				v_pos.RemoveRange(0,1);
				g_ninjaSpawned = (GameObject)Instantiate(g_ninjaToSpawn, v_pos[i_tracepos], Quaternion.identity);
				i_tracepos++;
				g_ninjaTracked = g_ninjaSpawned.GetComponent<Ninja>();
				g_ninjaTracked.SetDirection(GetDirection());
			}
			else
			{
				b_started = false;
				SpecialEffectsManager.Instance.b_doneSlashTimewarp = true;
			}
			b_new = false;
		}
	}
	
	public virtual void FollowPath()
	{
		if(Vector2.Distance(g_ninjaTracked.transform.position, v_pos[i_tracepos]) < 50f)
		{
			// Once within 50 units of the target, the index advances past it and past any later
			// points already within 10 units. Running off the end destroys the ninja and ends the
			// effect.
			for(++i_tracepos;i_tracepos < v_pos.Count && Vector2.Distance(g_ninjaTracked.transform.position, v_pos[i_tracepos]) < 10f;++i_tracepos)
			{
			}
			
			if(i_tracepos < v_pos.Count)
			{
				g_ninjaTracked.SetDirection(GetDirection());
			}
			else
			{
				Destroy (g_ninjaSpawned.gameObject);
				b_started = false;
				SpecialEffectsManager.Instance.b_doneSlashTimewarp = true;
			}
		}
	}

	public virtual void Abort()
	{
		if(g_ninjaTracked != null)
		{
			Destroy(g_ninjaTracked.gameObject);
		}
		b_started = false;
	}
}
