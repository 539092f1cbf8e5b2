using UnityEngine;

[AddComponentMenu( "Gameplay/PlayerController" )]
public class PlayerController : MonoBehaviour
{
	public bool CanMove = true;

	// 1-based, like PlayerControls.index
	public int player = 1;
	public float speed = 3f;

	void Update ()
	{
		// While a teleport holds the player, the velocity is the teleport's.
		if ( !CanMove || ControlsManager.Instance.players.Count < player )
			return;

		PlayerControls controls = ControlsManager.Instance.players[player - 1];
		rigidbody.velocity = new Vector3( controls.LS_X() * speed, 0, controls.LS_Y() * speed );
	}
}
