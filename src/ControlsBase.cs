/*
 * Sets up and owns the game's input as a scene singleton. On Start it configures the InControl
 * input manager, tops the device list up to four with keyboard profiles, and spawns four
 * PlayerControls children. Other scripts ask it for menu buttons and for stick and D-pad values
 * merged across players, plus a quit combo and a mouse fallback counter. Update has to run every
 * frame, because it advances InputManager and counts mouse clicks. Until Start has filled the
 * player list, the merged queries return false or zero and player1 to player4 throw.
 */
using UnityEngine;
using System.Collections.Generic;
using InControl;

[AddComponentMenu ("Utils/Input/ControlsBase")]
public class ControlsBase : MonoBehaviour {
	/// <summary>
	/// Cached instance, set by Awake or by the first InstanceBase lookup.
	/// </summary>
	private static ControlsBase mBaseInstance = null;
	
	private const int MAX_PLAYERS = 4;
	/// <summary>
	/// Stays empty until Start, which adds four entries with index 1 to 4.
	/// </summary>
	private List<PlayerControls> mPlayers = new List<PlayerControls>();
	
	private bool bAnyControllerConnected;
	/// <summary>
	/// One flag per slot. A flag is true only if its slot had a real device when Start ran;
	/// keyboards attached afterwards leave it unchanged.
	/// </summary>
	private bool[] bPlayerController = new bool[MAX_PLAYERS];
	
	/// <summary>
	/// Right-clicks since the last middle-click, read by EmergencyMouse.
	/// </summary>
	private int mouseClicks;
	
	private bool bUseXInput;
	
	/// <summary>
	/// Finds the object named _ControlsManager, or instantiates the ControlsManager prefab from
	/// Resources and gives it that name, so later Find calls and ControlsManager.Instance reach the
	/// same object.
	/// </summary>
	public static ControlsBase InstanceBase
	{ get {
		if (mBaseInstance == null) {
			GameObject pObjectCont = GameObject.Find("_ControlsManager");
			if(pObjectCont == null) { //Controls doesn't exist, need to make it.
				GameObject pObjectContInstance = (GameObject)GameObject.Instantiate(
					ObjectManager.LoadResource("Prefabs/", "ControlsManager"));
				pObjectContInstance.name = "_ControlsManager";
				mBaseInstance = pObjectContInstance.GetComponent<ControlsBase>();			
			}
			else {
				mBaseInstance = pObjectCont.GetComponent<ControlsBase>();
			}
		}
		return mBaseInstance;
	}	
	}
	
	//PROPERTIES
	public bool AnyControllerConnected {
		get { return bAnyControllerConnected; }
		set { bAnyControllerConnected = value; }
	}
	/// <summary>
	/// Returns the live array, so a caller that writes to it changes the shared flags.
	/// </summary>
	public bool[] PlayerController {
		get { return bPlayerController; }
		set { bPlayerController = value; }
	}
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ControlsBase"/> use x input.
	/// </summary>
	/// <value><c>true</c> if use x input; otherwise, <c>false</c>.</value>
	public bool UseXInput
	{
		get { return bUseXInput; }
		set { bUseXInput = value; }
	}
	
	public List<PlayerControls> players
	{ get { return mPlayers; } }
	
	/// <summary>
	/// These index straight into mPlayers and throw until Start has added the players.
	/// </summary>
	public PlayerControls player1
	{ get { return mPlayers[0]; } }
	public PlayerControls player2
	{ get { return mPlayers[1]; } }
	public PlayerControls player3
	{ get { return mPlayers[2]; } }
	public PlayerControls player4
	{ get { return mPlayers[3]; } }
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public virtual void Awake()
	{
		// Overwrites any cached instance, so the most recently awakened component wins.
		mBaseInstance = this;
	}
	
	void Start () {
		// XInput has to be chosen before Setup enumerates devices.
		InControl.InputManager.EnableXInput = bUseXInput;
		InControl.InputManager.Setup();
		// With N devices found, the first N slots (four at most) are marked as controllers.
		if(InputManager.Devices.Count > 0)
		{
			AnyControllerConnected = true;
			for(int ii = 0; ii < InputManager.Devices.Count && ii < MAX_PLAYERS; ii++)
			{
				PlayerController[ii] = true;
			}
		}
		// These branches top the device list up to four: 0 devices get four keyboards, 1 gets
		// three, 2 get two, 3 get one, and 4 or more get none. The flags were set before this, so
		// they still count real devices only.
		if(InputManager.Devices.Count == 0)
		{
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard4Profile() ) );
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard1Profile() ) );
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard3Profile() ) );
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard2Profile() ) );
		}
		else if(InputManager.Devices.Count == 1)
		{
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard2Profile() ) );
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard3Profile() ) );
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard1Profile() ) );
		}
		else if(InputManager.Devices.Count == 2)
		{
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard2Profile() ) );
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard1Profile() ) );
		}
		else if(InputManager.Devices.Count == 3)
		{
			InControl.InputManager.AttachDevice( new UnityInputDevice( new Keyboard1Profile() ) );
		}
		// The children are named _Player1 to _Player4 and get index 1 to 4, which is one more than
		// their list position.
		for(int ii = 1; ii <= MAX_PLAYERS ; ii++) {
			mPlayers.Add(AddInput(ii));
		}
	}
	
	/// <summary>
	/// Loads the PlayerControls prefab and parents it under this object so it is destroyed with the
	/// manager, then stamps the 1-based index.
	/// </summary>
	private PlayerControls AddInput(int index) {
		GameObject player = (GameObject)GameObject.Instantiate(
					ObjectManager.LoadResource("Prefabs/", "PlayerControls"), Vector3.zero, Quaternion.identity);
		player.name = "_Player" + index;
		player.transform.parent = this.transform;
		PlayerControls controls = player.GetComponent<PlayerControls>();
		controls.index = index;
		return controls;
	}
	
	public bool ControllerQuit() {
		if(QuitSequence()) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// A trigger fully pressed together with Select
	/// </summary>
	private bool QuitSequence() {
		// It is enough for any one player to hold either trigger at 1 or more while pressing
		// Select.
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {	
				if((mPlayers[ii].LT() >= 1f || mPlayers[ii].RT() >= 1f) && mPlayers[ii].GetSelect_Quit()){
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// If 10 right clicks and no middle clicks are detected
	/// </summary>
	public bool EmergencyMouse() {
		// Once ten right-clicks have built up, this returns true and logs a warning on every call
		// until a middle-click resets the counter.
		if(mouseClicks >= 10) {
			Debug.LogWarning("EMERGENCY MOUSE IS ACTIVE");
			return true;
		}
		return false;
	}

	private void Update () {
		// Device state in InControl advances only through this per-frame update.
		InputManager.Update();
		
		if(Input.GetMouseButtonDown(1)) {
			mouseClicks++;
		}
		if(Input.GetMouseButtonDown(2)){
			mouseClicks = 0;
		}
	}
	
	public bool GetA_Select() {
		// True as soon as any non-null player reports the press; the loop stops at the first one.
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].GetA_Select()){
					return true;
				}
			}
		}
		return false;
	}
	
	public bool GetB_Select() {
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].GetB_Select()){
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Left stick X value
	/// </summary>
	public float LS_X() {
		// Later players overwrite earlier ones, so the highest-index non-zero value wins. For
		// example, player1 at 0.5 and player3 at -1 gives -1; all zero gives 0.
		float result = 0;
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].LS_X() != 0f){
					result = mPlayers[ii].LS_X();
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Left stick Y value
	/// </summary>
	public float LS_Y() {
		float result = 0;
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].LS_Y() != 0f){
					result = mPlayers[ii].LS_Y();
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Right stick X value
	/// </summary>
	public float RS_X() {
		// Same last-non-zero rule as LS_X.
		float result = 0;
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].RS_X() != 0f){
					result = mPlayers[ii].RS_X();
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Right stick Y value
	/// </summary>
	public float RS_Y() {
		float result = 0;
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].RS_Y() != 0f){
					result = mPlayers[ii].RS_Y();
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// D-Pad X value
	/// </summary>
	public float DP_X() {
		float result = 0;
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].DP_X() != 0f){
					result = mPlayers[ii].DP_X();
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// D-Pad Y value
	/// </summary>
	public float DP_Y() {
		float result = 0;
		for (int ii = 0; ii < mPlayers.Count; ii++) {
			if(mPlayers[ii] != null) {
				if(mPlayers[ii].DP_Y() != 0f){
					result = mPlayers[ii].DP_Y();
				}
			}
		}
		return result;
	}
	
	void OnDestroy() {
		StopAllCoroutines();
	}
}
