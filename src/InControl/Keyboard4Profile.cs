/*
 * InControl keyboard profile for another player. Return and Escape drive Button0 and Button1, the
 * 0 key, Equals, Semicolon and Quote drive Action1 to Action4, and P/RightBracket and
 * LeftBracket/Underscore form the left stick. ControlsBase attaches it only when no real device is
 * found, so this set is used only in the all-keyboard setup.
 */
using System;
using UnityEngine;
using InControl;


namespace InControl
{
	public class Keyboard4Profile : UnityInputDeviceProfile
	{
		public Keyboard4Profile()
		{
			Name = "Keyboard4";
			Meta = "A simple keyboard profile appropriate for platformers and such.";

			SupportedPlatforms = new[] {
				"Windows", "Mac", "Linux"
			};

			// A full-strength signal with no dead zone, as in the other keyboard profiles.
			Sensitivity = 1.0f;
			LowerDeadZone = 0.0f;

			// Return and Escape are shared with every keyboard profile; only the action and stick
			// keys differ.
			ButtonMappings = new[] {
				new InputControlMapping {
					Handle = "Enter",
					Target = InputControlType.Button0,
					Source = KeyCodeButton( KeyCode.Return )
				},
				new InputControlMapping {
					Handle = "Escape",
					Target = InputControlType.Button1,
					Source = KeyCodeButton( KeyCode.Escape )
				},
				new InputControlMapping {
					Handle = "0 Key",
					Target = InputControlType.Action1,
					Source = KeyCodeButton( KeyCode.Alpha0 )
				},
				new InputControlMapping {
					Handle = "Equals Key",
					Target = InputControlType.Action2,
					Source = KeyCodeButton( KeyCode.Equals )
				},
				new InputControlMapping {
					Handle = "Semicolon Key",
					Target = InputControlType.Action3,
					Source = KeyCodeButton( KeyCode.Semicolon )
				},
				new InputControlMapping {
					Handle = "Quote Key",
					Target = InputControlType.Action4,
					Source = KeyCodeButton( KeyCode.Quote )
				}
			};

			// Negative key first: P and LeftBracket give -1, and RightBracket and Underscore give
			// +1.
			AnalogMappings = new[] {
				new InputControlMapping {
					Handle = "Arrow Keys X",
					Target = InputControlType.LeftStickX,
					Source = KeyCodeAxis( KeyCode.P, KeyCode.RightBracket )
				},
				new InputControlMapping {
					Handle = "Arrow Keys Y",
					Target = InputControlType.LeftStickY,
					Source = KeyCodeAxis( KeyCode.LeftBracket, KeyCode.Underscore )
				}
			};
		}
	}
}
