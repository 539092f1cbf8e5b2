/*
 * Adds a shoot check that is true while Action1 on the player's device is held, and false when no
 * device is assigned.
 */
using UnityEngine;

[AddComponentMenu ("Input/PlayerControls")]
public class PlayerControls : PlayerControlsBase {
	public bool GetA_Shoot() {
		if(iDevice != null) {
			return iDevice.Action1.IsPressed;
		}
		return false;
	}
}
