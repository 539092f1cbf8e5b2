/*
 * Runs the main menu. The intro fades a team logo in and out, starts the title theme, and slides
 * two halves of the game logo together; after that, an A press on the four-item menu runs Play,
 * Controls, Credits or Quit. Flags that coroutines set and Update checks put the intro steps in
 * order, and waiting holds back menu input until IntroFinished. The menu registers itself as
 * GameManager's controller, and the Controls and Credits panels call back into it to rebind the A
 * and B buttons and to return to the title screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu ("UI/MenuController")]
public class MenuController : MonoBehaviour {
	public MenuNavigation 	nav;
	
	public UIPanelManager	panelManager;
	public UIPanelManager	secondaryPanelManager;
	
	public ManualSprite		logo;
	public SpriteText 		logoText;
	
	public UIButton			aButton;
	public UIButton			bButton;
	
	public ManualSprite 	gameLogoTop;
	public ManualSprite 	gameLogoBottom;
	
	private float 			alpha 			= 0f;
	private bool 			increaseAlpha 	= true;
	private bool			canChangeAlpha;
	/// <summary>
	/// Stays true until IntroFinished, and while it is true Update ignores menu input.
	/// </summary>
	private bool			waiting = 		true;

	private bool			canDoLogo;
	/// <summary>
	/// Starting offsets of the two logo halves, which slide toward 0.
	/// </summary>
	private float			logoTopX 		= -30f;
	private float			logoBottomX 	= 30f;
	
	private bool			startTheme;
	private bool			songDelayed;
	
	private void Awake() {
		// Reading both Instance getters makes sure the managers exist before Start uses them.
		GameManager.Instance.Awake();
		ControlsManager.Instance.Awake();
		GameManager.Instance.canQuit = false;
	}
	
	private IEnumerator Start () {
		GameManager.Instance.controller = this;
		ScreenButtonState(false);
		logo.SetColor(alpha);
		logoText.SetColor(alpha);
		
		if(GameManager.Instance.skipMenuIntro){
			// On the skip path, one frame later the title screen appears at once, the theme is
			// queued, and the menu is enabled without the intro.
			yield return null;
			panelManager.BringInImmediate("TitleScreen");
			startTheme = true;
			IntroFinished();
			// Clearing the flag lets the next normal load of the menu play the intro.
			GameManager.Instance.skipMenuIntro = false;
		} else {
			secondaryPanelManager.DismissImmediate();

			gameLogoTop.SetColor(0);
			gameLogoTop.transform.localPosition = new Vector3(logoTopX, 0f, 0f);
			gameLogoBottom.SetColor(0);
			gameLogoBottom.transform.localPosition = new Vector3(logoBottomX, 0f, 0f);
			
			// Fading starts one second later, when AlphaFade sets canChangeAlpha.
			StartCoroutine(AlphaFade());
		}
	}
	
	IEnumerator AlphaFade() {
		yield return new WaitForSeconds(1f);
		canChangeAlpha = true;
	}
	
	void Wait(float seconds) {
		StartCoroutine(WaitFor(seconds));
	}
	IEnumerator WaitFor(float seconds) {
		yield return new WaitForSeconds(seconds);
		increaseAlpha = false;
	}
	
	IEnumerator DelaySong() {
		yield return new WaitForSeconds(.9f);
		startTheme = true;
	}
	
	//Fade in for the first screen
	private void Update () {
		if(canChangeAlpha) {
			TeamLogoFade();
		}
		
		// Plays the theme once and then clears the flag, which either DelaySong or the skip path
		// sets.
		if(startTheme) {
			SoundManager.Instance.Play("TempleTwinsTitle", true);
			startTheme = false;
		}
		
		if(canDoLogo) {
			DoGameLogo();
		}
		
		if(!waiting) {
			CheckInput();
			UpdateButtons();
		}
	}
	
	private void TeamLogoFade() {
		//Base the lerp off of the value of alpha
		if(increaseAlpha) {
			// At 0.52 per second the logo reaches full alpha in about 1.9 seconds.
			alpha += Time.smoothDeltaTime * .52f;
		} else {
			alpha -= Time.smoothDeltaTime * .52f;
		}
		
		//To make sure I don't overshoot
		if(alpha >= 1) {
			alpha = 1;
			// One second after alpha reaches 1, WaitFor turns increaseAlpha off and the fade
			// reverses. songDelayed makes sure the theme is queued only the first time alpha
			// reaches 1, 0.9 seconds later.
			Wait(1f);
			if(!songDelayed) {
				songDelayed = true;
				StartCoroutine(DelaySong());
			}
		}
		
		if(alpha < 0) {
			alpha = 0;
			Wait(1f);
			// Once the logo has faded out, the game logo slide starts on the next Update.
			canDoLogo = true;
		}
		
		logo.SetColor(alpha);
		logoText.SetColor(alpha);
	}
	
	private void DoGameLogo() {
		panelManager.BringInImmediate("TitleScreen");
		gameLogoTop.SetColor(1);
		gameLogoBottom.SetColor(1);
		// At 30 units per second from offsets of -30 and 30, the halves meet after about one
		// second. The check below then snaps both to 0 and ends the intro.
		logoTopX += Time.smoothDeltaTime * 30;
		logoBottomX -= Time.smoothDeltaTime * 30;
		
		if(logoTopX >= 0 && logoBottomX <= 0) {
			logoTopX = 0;
			logoBottomX = 0;
			IntroFinished();
			canDoLogo = false;
		}
		
		gameLogoTop.transform.localPosition = new Vector3(logoTopX, 0, 0);
		gameLogoBottom.transform.localPosition = new Vector3(logoBottomX, 0, 0);
	}
	
	private void CheckInput() {
		if(ControlsManager.Instance.GetA_Select() && nav.canUse) {
			// Positions 0 to 3 map to Play, Controls, Credits and Quit; any other position does
			// nothing.
			if(nav.buttonPosition == 0) {
				Play();
			} else if(nav.buttonPosition == 1) {
				Controls();
			} else if(nav.buttonPosition == 2) {
				Credits();
			} else if(nav.buttonPosition == 3) {
				Quit();
			}
		}
	}
	/// <summary>
	/// Rebinds the on-screen A button each frame to the method named for the highlighted item, and
	/// clears the B button.
	/// </summary>
	private void UpdateButtons() {
		if(nav.canUse) {
			if(nav.buttonPosition == 0) {
				SetSelectButtonMethod(this, "Play");
				SetBackButtonMethod(null, String.Empty);
			} else if(nav.buttonPosition == 1) {
				SetSelectButtonMethod(this, "Controls");
				SetBackButtonMethod(null, String.Empty);
			} else if(nav.buttonPosition == 2) {
				SetSelectButtonMethod(this, "Credits");
				SetBackButtonMethod(null, String.Empty);
			} else if(nav.buttonPosition == 3) {
				SetSelectButtonMethod(this, "Quit");
				SetBackButtonMethod(null, String.Empty);
			}
		}
	}
	
	public void IntroFinished() {
		waiting = false;
		nav.canUse = true;
		ScreenButtonState(true);
		SetState(aButton, true);
		SetState(bButton, false);
		secondaryPanelManager.BringIn("MainButtons");
		// Clearing this stops TeamLogoFade from the next Update onward.
		if(canChangeAlpha) {
			canChangeAlpha = false;
		}
	}
	
	private void Play() {
		// Sets canQuit and stops the title theme before the level load.
		GameManager.Instance.canQuit = true;
		SoundManager.Instance.Stop("TempleTwinsTitle");
		GameManager.Instance.LoadAndDelete(GameManager.LEVEL_01, GMBase.MENU);
	}
	
	private void Controls() {
		// Menu navigation is frozen while the panel is up. The panel's Back calls
		// TransitionToMainMenu, which turns navigation back on and swaps the A and B states back.
		nav.canUse = false;
		panelManager.BringIn("Controls_Panel");
		SetState(aButton, false);
		SetState(bButton, true);
	}
	
	private void Credits() {
		nav.canUse = false;
		panelManager.BringIn("Credits_Panel");
		SetState(aButton, false);
		SetState(bButton, true);
	}
	
	private void Quit() {
		Application.Quit();
	}
	
	public void TransitionToMainMenu() {
		nav.canUse = true;
		SetState(aButton, true);
		SetState(bButton, false);
		panelManager.BringIn("TitleScreen");
	}
	
	public void ScreenButtonState(bool state) {
		if(aButton != null) { ObjectManager.Set_Active(aButton.gameObject, state); }
		if(bButton != null) { ObjectManager.Set_Active(bButton.gameObject, state); }
	}
	public void SetState(UIButton button, bool state) {
		GameManager.Instance.SetMenuButtonState(button, state);
	}
	/// <summary>
	/// Binds the A button to a method on script by name. ControlsPanel and CreditsPanel pass null
	/// and an empty name to clear it.
	/// </summary>
	public void SetSelectButtonMethod(MonoBehaviour script, string method) {
		GameManager.Instance.SetButtonMethod(aButton, script, method);
	}
	public void SetBackButtonMethod(MonoBehaviour script, string method) {
		GameManager.Instance.SetButtonMethod(bButton, script, method);
	}
	
	void OnDestroy() {
		StopAllCoroutines();
	}
}
