/*
 * Moves a tagged player from a sender pad to the pad in PadToTeleport. OnTriggerEnter locks the
 * pad and calls Send, which stops the player's control and gravity and records its scale.
 * MoveToMiddle and ScaleDown then draw the player toward the pad and shrink it. For a Normal pad,
 * Update steers the player to the destination and ScaleUp restores it and unlocks the pad; an
 * EndLevel pad only raises DoneShrink.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu( "Gameplay/Teleport" )]
public class Teleport : MonoBehaviour
{
	public enum TeleportType { Normal, EndLevel }

	public TeleportType teleType;

	private Color activecolor = Color.blue;

	private Color inactivecolor = Color.green;

	public GameObject PadToTeleport;
	public bool sender;

	/// <summary>
	/// Set from the sender trigger until ScaleUp finishes, so new player entries are ignored and
	/// the pad keeps its active color.
	/// </summary>
	private bool teleporterActive;
	private GameObject teleportee;

	private PlayerController mPC;

	private Vector3 origScale		= Vector3.zero;
	private Vector3 destination		= Vector3.zero;
	private Vector3 direction		= Vector3.zero;
	private float moveSpeed			= 0.4f;
	private float scaleSpeed		= 0.2f;
	
	private bool inTeleporter;
	
	/// <summary>
	/// mag is the player's distance to this pad, refreshed in Update only outside the flight phase;
	/// magTwo is its distance to the destination during flight.
	/// </summary>
	private float mag, magTwo;

	private bool bDoneShrink;
	public bool DoneShrink { get { return bDoneShrink; } }
	
	void Start ()
	{
		gameObject.renderer.material.color = inactivecolor;

	}

	void Update ()
	{
		if ( inTeleporter )
		{		
			
			if ( teleportee != null )
				magTwo = (teleportee.transform.position - destination).magnitude;
			
			// Arrival within 0.5 units; clearing inTeleporter first keeps Update from starting
			// ScaleUp again next frame.
			if ( magTwo < 0.5f )
			{
				teleportee.rigidbody.velocity = Vector3.zero;
				inTeleporter = false;
				StartCoroutine( ScaleUp() );
			}
			else
			{
				MoveTo( destination );
			}
		}
		
		else
		{
			if ( teleportee != null )
			mag = (teleportee.transform.position - transform.position).magnitude;
		}		
	
	}
	
	void MoveTo( Vector3 target )
	{
		MoveTo( target, moveSpeed );
	}
	
	/// <summary>
	/// Adds to velocity rather than setting it, so repeated calls accelerate: at moveSpeed 0.4 each
	/// frame adds 0.4 toward the target.
	/// </summary>
	void MoveTo( Vector3 target, float speed )
	{
		direction = target - teleportee.transform.position;
		direction.Normalize();
		direction = direction * speed;
		teleportee.rigidbody.velocity += direction;
	}

	void Send()
	{	
		if ( mPC != null )
			mPC.CanMove = false;
		
		teleportee.rigidbody.velocity = Vector3.zero;
		teleportee.rigidbody.useGravity = false;
		
		origScale = teleportee.transform.localScale;
		
		Vector3 dest = PadToTeleport.transform.position;
		
		// Raised 0.5 above the target pad, inside the 0.5 arrival radius Update checks.
		destination = new Vector3( dest.x, dest.y + 0.5f, dest.z );
		
		StartCoroutine( MoveToMiddle() );
	}
	
	IEnumerator MoveToMiddle()
	{
		yield return new WaitForSeconds(0.1f);
		Vector3 dest = transform.position + new Vector3( 0, 0.5f, 0 );
		
		// Nudges the player every 0.1s until it is under 0.51 from the pad, then stops it dead.
		while ( mag > 0.4f )
		{	
						
			if ( mag < 0.51f )
			{
				teleportee.rigidbody.velocity = Vector3.zero;
				break;
			}
			
			MoveTo( dest, 0.15f );

			yield return new WaitForSeconds( 0.1f );
		}	
		
		yield return new WaitForSeconds( 0.5f );
		// The player then collides with nothing until ScaleUp re-enables the collider.
		teleportee.collider.enabled = false;
		StartCoroutine( ScaleDown() );	
	}
		
	IEnumerator ScaleDown()
	{	
		// Shrinks all axes by 0.2 per 0.1s, judged on x alone; a negative result is clamped to
		// zero.
		while ( teleportee.transform.localScale.x > 0.2f )
		{		
			teleportee.transform.localScale -= new Vector3( scaleSpeed, scaleSpeed, scaleSpeed );
			yield return new WaitForSeconds( 0.1f );
		}	
		
		if ( teleportee.transform.localScale.x < 0 )
			teleportee.transform.localScale = Vector3.zero;
        	
		if ( teleType == TeleportType.Normal )
			inTeleporter = true;
		else
			bDoneShrink = true;
	}
	
	IEnumerator ScaleUp()
	{	
		// Grows back the same way, and any overshoot snaps to the scale recorded in Send.
		while ( teleportee.transform.localScale.x < origScale.x )
		{		
			teleportee.transform.localScale +=  new Vector3( scaleSpeed, scaleSpeed, scaleSpeed );	
			yield return new WaitForSeconds( 0.1f );
		}
		
		if ( teleportee.transform.localScale.x > origScale.x )
			teleportee.transform.localScale = origScale;
		
		if ( mPC != null )
			mPC.CanMove = true;
		
		teleportee.rigidbody.useGravity = true;
		teleportee.collider.enabled = true;
		
		teleporterActive = false;
		
		// return to inactive teleporter surface color
		
		gameObject.renderer.material.color = inactivecolor;
	}
	
	void Reset()
	{
		mPC = null;
		teleportee = null;
	}

	
	void OnTriggerEnter( Collider Col )
	{
		if ( Col.tag == "Player" )
		{
			if ( teleporterActive )
				return;

			// Pad color depends on which player, matched by name, stepped on.
			if ( Col.gameObject.name == CameraController.Instance.playerOne.name )
			{
				activecolor = Color.blue;
			}
			else if ( Col.gameObject.name == CameraController.Instance.playerTwo.name )
			{
				activecolor = new Color( 255/255.0f, 0.57f, 0/255.0f, 1 );
			}

			
			gameObject.renderer.material.color = activecolor;
		
			if ( sender == true )
			{
				teleporterActive = true;
				teleportee = Col.gameObject;
				mPC = teleportee.GetComponent<PlayerController>();

				Send();
				//switch on noise here

				SoundManager.Instance.Play( "SwitchOn" );
			}
		}
	}
	
	void OnTriggerExit( Collider Col )
	{
		// Leaving while active keeps the player's color showing.
		if ( teleporterActive )
			return;
		
		gameObject.renderer.material.color = inactivecolor;
		
	}
}
