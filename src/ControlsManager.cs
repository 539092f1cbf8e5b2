/*
 * Subclass of ControlsBase that keeps its own typed singleton, found or created under the same
 * name _ControlsManager.
 */
using UnityEngine;

[AddComponentMenu ("Input/ControlsManager")]
public class ControlsManager : ControlsBase {
	private static ControlsManager mInstance = null;
	
	public static ControlsManager Instance
	{ get {
		if (mInstance == null) {
			GameObject pObjectCont = GameObject.Find("_ControlsManager");
			if(pObjectCont == null) { //Controls doesn't exist, need to make it.
				GameObject pObjectContInstance = (GameObject)GameObject.Instantiate(
					ObjectManager.LoadResource("Prefabs/", "ControlsManager"));
				pObjectContInstance.name = "_ControlsManager";
				mInstance = pObjectContInstance.GetComponent<ControlsManager>();			
			}
			else {
				mInstance = pObjectCont.GetComponent<ControlsManager>();
			}
		}
		return mInstance;
	}	
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake()
	{
		// Base Awake runs first, so InstanceBase and Instance both end up pointing at this object.
		base.Awake();
		mInstance = this;
	}
}
