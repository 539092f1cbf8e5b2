/*
 * End screen menu that acts on A from any player according to the highlighted button: replay the
 * level or return to the main menu.
 */
using UnityEngine;

[AddComponentMenu ("UI/EndScreen")]
public class EndScreen : MonoBehaviour {
	public MenuNavigation nav;
	public UIButton aButton;
	
	//Set inital state at the beginning
	private void Start () {
		GameManager.Instance.SetMenuButtonState(aButton, true);
		nav.canUse = true;
	}
	
	private void Update () {
		CheckInput();
	}
	
	private void CheckInput() {
		// Button position 0 replays and 1 goes to the menu; other positions do nothing.
		if(ControlsManager.Instance.GetA_Select() && nav.canUse) {
			if(nav.buttonPosition == 0) {
				Replay();
			} else if(nav.buttonPosition == 1) {
				MainMenu();
			}
		}
	}
	
	private void Replay() {
		GameManager.Instance.LoadAndDelete(GameManager.LEVEL_01, GMBase.END);
	}
	
	private void MainMenu() {
		// Makes MenuController skip its logo intro when the menu loads.
		GameManager.Instance.skipMenuIntro = true;
		GameManager.Instance.LoadAndDelete(GMBase.MENU, GMBase.END);
	}
}
