/*
 * Handles the game section's buttons: the two mode buttons record a game mode and open map
 * selection, and the store button opens the store, each scrolling to the third menu position.
 */
using UnityEngine;

public class GameMenu : MenuBehaviour {

	public tk2dUIItem center, bottem, store;
	private Scroll scroll;

	void Awake () {
		menuId = 1;
		scroll = transform.parent.GetComponent<Scroll>();

	}

	/// <summary>
	/// Handlers are added on enable and removed on disable, so each click is handled once while the
	/// menu is active.
	/// </summary>
	void OnEnable(){
		center.OnClick += CenterClicked;
		bottem.OnClick += BottemClicked;
		store.OnClick += StoreClicked;
	}

	void OnDisable(){
		center.OnClick -= CenterClicked;
		bottem.OnClick -= BottemClicked;
		store.OnClick -= StoreClicked;
	}

	public void CenterClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.MoveTheScroll(scroll.subSubMenuPos);
		scroll.EnableSelection(mapMenu);
		Wrapper.Instance.CurrentGameMode = (int)GameMode.Surrounded;
	}

	public void BottemClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.MoveTheScroll(scroll.subSubMenuPos);
		scroll.EnableSelection(mapMenu);
		Wrapper.Instance.CurrentGameMode = (int)GameMode.LastStand;
	}

	public void StoreClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.MoveTheScroll(scroll.subSubMenuPos);
		scroll.EnableSelection(storeMenu);
	}
}
