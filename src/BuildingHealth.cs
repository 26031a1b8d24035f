/*
 * Tracks a building's hit points and swaps the parent sprite to a name made of the building type
 * plus a health suffix whenever health changes. For example, a Temple with 2 health shows
 * "Temple_2Health". TakeHit does not apply damage at once: it queues a 0.25 s delay. Update counts
 * each delay down, then removes one point and plays a hit or destroyed sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingHealth : MonoBehaviour {
	int lastHealth = 0;
	public int health = 3;
	
	public Building building = Building.MainHall;
	public enum Building {TrainingHall, MainHall, Temple};
	
	tk2dSprite sprite;
	
	string temple = "Temple";
	string mainHall = "MainHall";
	string trainingHall = "TrainingHall";

	List<float> hitDelays = new List<float>();
	float delay = 0.25f;
	
	void Start () {	
		sprite = transform.parent.GetComponent<tk2dSprite>();
		BoxCollider col = this.GetComponent<BoxCollider>();
		// Half-extents are stored as (min, max) pairs, e.g. a collider 4 wide gives colliderX =
		// (-2, 2).
		this.colliderX = new Vector2((col.size.x / 2) * -1, col.size.x / 2);
		this.colliderY = new Vector2((col.size.y / 2) * -1, col.size.y / 2);
	}
	
	internal Vector2 colliderX;
	internal Vector2 colliderY;

	void Update () {
		// lastHealth starts at 0, so with a starting health of 3 the sprite is set on the first
		// frame.
		if(lastHealth != health) {
			string prefix = string.Empty;
			switch(building) {
				case Building.MainHall:
					prefix = mainHall + this.GetEnd();
					break;
				case Building.Temple:
					prefix = temple + this.GetEnd();
					break;
				case Building.TrainingHall:
					prefix = trainingHall + this.GetEnd();
					break;
			}
			sprite.SetSprite(prefix);
		}
		
		lastHealth = health;

		for(int i = 0 ; i < this.hitDelays.Count ; i++) {
			this.hitDelays[i] -= Time.deltaTime;
			if(hitDelays[i] <= 0) {
				// Health never drops below 0; delays that expire after the building is dead are
				// discarded without effect.
				if(health > 0) {
					health-=1;
					if(health > 0) 
						this.Play_HitBuilding();
					else
						this.Play_BuildingDestroyed();
				}
				// i-- keeps the loop from skipping the entry that shifts down into this slot.
				this.hitDelays.Remove(this.hitDelays[i]);
				i--;
			}
		}
	}
	
	internal void TakeHit() {
		this.hitDelays.Add(this.delay);
	}
	
	internal bool CanTakeHit() {
		return health > 0;
	}

	internal string GetEnd() {
		string end = string.Empty;
		switch(health) {
			case 0:
				end = "_Dead";
				break;
			case 1:
				end = "_1Health";
				break;
			case 2:
				end = "_2Health";
				break;
			case 3:
				end = "_Full";
				break;
		}
		return end;
	}
	
	#region Play SFX
	void Play_HitBuilding()
	{
		int rnd = Random.Range(0,3);
		switch(rnd)
		{
		case 0:
				SFXController.Instance.Play_BuildingHit01();
				break;
		case 1:
				SFXController.Instance.Play_BuildingHit02();
				break;
		case 2:
				SFXController.Instance.Play_BuildingHit03();
				break;
		}
	}
		
		
	void Play_BuildingDestroyed()
	{
		int rnd = Random.Range(0,3);
		switch(rnd)
		{
		case 0:
				SFXController.Instance.Play_BuildingDestroy01();
				break;
		case 1:
				SFXController.Instance.Play_BuildingDestroy02();
				break;
		case 2:
				SFXController.Instance.Play_BuildingDestroy03();
				break;
		}
	}
	#endregion

	internal void Kill() {
		// Health is zeroed only if the K key is held at the moment of the call.
		if(Input.GetKey(KeyCode.K)) {
			health = 0;
		}
	}
}
