/*
 * A power slot tied to one power. While inactive, it polls the parent's SpecialEffectsManager each
 * frame and turns active once that power can be activated. TriggerSpecialEffect starts the power
 * through the manager only when active, then clears the flag so polling resumes.
 */
using UnityEngine;

public class SpecialEffect : MonoBehaviour {

	public SpecialEffectsManager.SpecialPowers sem_power;
	internal SpecialEffectsManager sem;
	internal bool _active;

	internal bool active
	{
		set
		{
			this._active = value;
		}
		get
		{
			return this._active;
		}
	}
	
	public virtual void Start () {
		sem = transform.parent.GetComponent<SpecialEffectsManager>();
	}

	public virtual void Update()
	{
		if(!active)
		{
			switch(sem_power)
			{
				case SpecialEffectsManager.SpecialPowers.EXPLOSIVE_NINJAZ:
					if(sem.CanExplosiveNinjazBeActivated())
					{
						active = true;
					}
					break;
					
				case SpecialEffectsManager.SpecialPowers.TIMEWARP:
					if(sem.CanTimeWarpBeActivated())
					{
						active = true;
					}
					break;
				
				case SpecialEffectsManager.SpecialPowers.SLASH_TIMEWARP:
					if(sem.CanSlashTimewarpBeActivated())
					{
						active = true;
					}
					break;
			}
		}
	}
	
	internal virtual void TriggerSpecialEffect()
	{
		if(active)
		{
			sem.StartEffect(sem_power);
			active = false;
		}
	}
}
