/*
 * A selectable ninja button. Hover messages set a flag that blends in the hover-over or hover-out
 * animation and rewinds the other. Release passes this item's ninja type to the spawner. Enabling
 * resets the button to the unhovered, rewound state.
 */
using UnityEngine;

public class NinjaSelectUIItemReceiver : MonoBehaviour {
	public GlobalConfig.NINJA_TYPES ninjaToSpawn;
	public TempleUIITemReceiver ninjaSpawner;
	 
	bool b_hover_over;
	 
	public void Start()
	{
		animation.wrapMode = WrapMode.ClampForever;
	}
	
	void Update()
	{
		if(b_hover_over)
		{
			animation.Blend("NinjaSelectUIItem_Hover_Over");
			animation.Rewind("NinjaSelectUIItem_Hover_Out");
		}
		else
		{
			animation.Blend("NinjaSelectUIItem_Hover_Out");
			animation.Rewind("NinjaSelectUIItem_Hover_Over");
		}
	}
	
	void CustomOnHoverOver()
	{
		b_hover_over = true;
	}
	
	void CustomOnHoverOut()
	{
		b_hover_over = false;
	}
	
	public virtual void CustomOnRelease()
	{
		ninjaSpawner.ChangeSpawnNinja(ninjaToSpawn);
	}

	void OnEnable()
	{
		b_hover_over = false;
		animation.Rewind("NinjaSelectUIItem_Hover_Out");
		animation.Rewind("NinjaSelectUIItem_Hover_Over");
	}
}
