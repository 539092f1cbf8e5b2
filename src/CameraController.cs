/*
 * Keeps the last awakened instance statically, with both players' objects.
 */
using UnityEngine;

[AddComponentMenu( "Gameplay/CameraController" )]
public class CameraController : MonoBehaviour
{
	public static CameraController Instance;

	public GameObject playerOne;
	public GameObject playerTwo;

	void Awake ()
	{
		Instance = this;
	}
}
