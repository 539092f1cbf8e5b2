/*
 * InControl keyboard profile for another player. Return and Escape drive Button0 and Button1, R,
 * Y, V and N drive Action1 to Action4, and F/H and G/T form the left stick. ControlsBase attaches
 * it when it finds at most one real device, so it fills one of the keyboard slots.
 */
using UnityEngine;
using InControl;


namespace InControl
{
	public class Keyboard3Profile : UnityInputDeviceProfile
	{
		public Keyboard3Profile()
		{
			Name = "Keyboard3";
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
					Handle = "R Key",
					Target = InputControlType.Action1,
					Source = KeyCodeButton( KeyCode.R )
				},
				new InputControlMapping {
					Handle = "Y Key",
					Target = InputControlType.Action2,
					Source = KeyCodeButton( KeyCode.Y )
				},
				new InputControlMapping {
					Handle = "V Key",
					Target = InputControlType.Action3,
					Source = KeyCodeButton( KeyCode.V )
				},
				new InputControlMapping {
					Handle = "N Key",
					Target = InputControlType.Action4,
					Source = KeyCodeButton( KeyCode.N )
				}
			};

			// Negative key first: F and G give -1, and H and T give +1.
			AnalogMappings = new[] {
				new InputControlMapping {
					Handle = "Arrow Keys X",
					Target = InputControlType.LeftStickX,
					Source = KeyCodeAxis( KeyCode.F, KeyCode.H )
				},
				new InputControlMapping {
					Handle = "Arrow Keys Y",
					Target = InputControlType.LeftStickY,
					Source = KeyCodeAxis( KeyCode.G, KeyCode.T )
				}
			};
		}
	}
}
