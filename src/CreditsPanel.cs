/*
 * Credits panel that shows the version text, loads its scroll list with the scene's Container
 * objects, enables scrolling, and goes back to the main menu when any player presses B.
 */
using UnityEngine;
using System;

[AddComponentMenu ("UI/CreditsPanel")]
public class CreditsPanel : MonoBehaviour {
	public AutoScroll 	scroll; //for setting sceneItems (y Pivot must be top)
	public SpriteText	version;
	public GameObject 	backButton;
	
	private UIScrollList list;
	private int length;
	
	// Use this for initialization
	private void Start () {
		ObjectManager.Set_Active(backButton, false);
		GameManager.Instance.controller.SetSelectButtonMethod(null, String.Empty);
		GameManager.Instance.controller.SetBackButtonMethod(this, "Back");
		if(version != null) {
			version.Text = "v"+GMBase.InstanceBase.Version;
		}
		list = scroll.list;
		// Looks up one Container per child of the list, named with a two-digit index: index 3
		// gives Container03 and index 12 gives Container12.
		length = ObjectManager.GetChildCount(list.transform);
		list.sceneItems = new GameObject[length];
		string containerString = "Container0";
		for(int ii = 0; ii < length; ii++) {
			containerString = (ii < 10) ? "Container0" : "Container";
			list.sceneItems[ii] = GameObject.Find(containerString+ii);
			list.AddItem(GameObject.Find(containerString+ii));
		}
		// OnEnable is called by hand after the items are added, and scrolling is switched on
		// afterwards.
		list.OnEnable();
		scroll.canScroll = true;
	}
	
	// Update is called once per frame
	private void Update () {
		if(ControlsManager.Instance.GetB_Select()) {
			Back();
		}
	}
	
	// Private Members
	private void Back() {
		// Resets the scroll before handing control back to the menu.
		scroll.Reset();
		GameManager.Instance.controller.TransitionToMainMenu();
	}
}
