/*
 * Returns the scrolling menu to the main or game section when its tk2d button is clicked, choosing
 * the target position and menu state once in Awake from the backTo setting.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {



	private Scroll scroll;
	private tk2dUIItem back;
	public enum BackTo{Main, Sub} //move sections of the scroll bar
	public BackTo backTo;

	private Vector3 moveLocation;
	private Scroll.MenuState menuState;

	void Awake(){
		scroll = transform.parent.GetComponent<Scroll>();
		back = GetComponent<tk2dUIItem>();
		// Read only here, so changing backTo after Awake does not change where the button scrolls
		// to.
		switch(backTo){
		case BackTo.Main:
			moveLocation = scroll.mainMenuPos;
			menuState = Scroll.MenuState.MainMenu;
			break;
		case BackTo.Sub:
			moveLocation = scroll.subMenuPos;
			menuState = Scroll.MenuState.GameMenu;
			break;
		}
	}

	public void OnEnable(){
		back.OnClick += BackClicked;
	}
	
	public void OnDisable(){
		back.OnClick -= BackClicked;
	}

	public void BackClicked(){
		MenuBehaviour.Play_ClickEffect();
		
		scroll.menuState = menuState;
		// The main menu is reactivated before the scroll moves so it is visible when the tween
		// arrives; going back to the game section also reselects the game menu through Scroll.
		scroll.mainMenu.gameObject.SetActive(true);
		if(backTo == BackTo.Sub){
			MenuBehaviour menu = new MenuBehaviour();
			scroll.EnableSelection(menu.gameMenu);
		}

		
		scroll.MoveTheScroll(moveLocation);

	}
}
