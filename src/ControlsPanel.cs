/*
 * Controls screen panel. On Start it rebinds the shared A and B buttons through the menu
 * controller and fills in device and key labels for the first two players from ControlsManager's
 * controller flags. Each frame, a B press from any player returns to the main menu.
 */
using UnityEngine;
using System;

[AddComponentMenu("UI/ControlsPanel")]
public class ControlsPanel : MonoBehaviour {
	
	public GameObject backButton;
	public SpriteText[] inputDevice;
	public SpriteText[] movement;
	public SpriteText[] shooting;
	
	private void Start () {
		ObjectManager.Set_Active(backButton, false);
		GameManager.Instance.controller.SetSelectButtonMethod(null, String.Empty);
		GameManager.Instance.controller.SetBackButtonMethod(this, "Back");
		// Player 1 shows controller labels if slot 0 had a device, otherwise the W, A, S, D and Q
		// keys that Keyboard1Profile maps.
		if(ControlsManager.Instance.PlayerController[0]){
			inputDevice[0].Text = "Controller";
			movement[0].Text = "Left Stick";
			shooting[0].Text = "A";
		} else {	
			inputDevice[0].Text = "Keyboard";
			movement[0].Text = "W, A, S, D";
			shooting[0].Text = "Q";
		}
		// Player 2 shows a controller if slot 1 had one. Otherwise it shows W, A, S, D when player
		// 1 has a controller, and the Keyboard2Profile keys I, J, K, L and O when no controller
		// was found.
		if(ControlsManager.Instance.PlayerController[1]) {
			inputDevice[1].Text = "Controller";
			movement[1].Text = "Left Stick";
			shooting[1].Text = "A";
		} else if(ControlsManager.Instance.PlayerController[0]) {
			inputDevice[1].Text = "Keyboard";
			movement[1].Text = "W, A, S, D";
			shooting[1].Text = "Q";			
		} else {
			inputDevice[1].Text = "Keyboard";
			movement[1].Text = "I, J, K, L";
			shooting[1].Text = "O";
		}
	}
	
	private void Update () {
		if(ControlsManager.Instance.GetB_Select()) {
			Back();
		}
	}
	
	private void Back() {
		GameManager.Instance.controller.TransitionToMainMenu();
	}
}
