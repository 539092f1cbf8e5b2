/*
 * InControl keyboard profile for one player. Return and Escape drive Button0 and Button1, Q, E, Z
 * and C drive Action1 to Action4, and A/D and S/W form the left stick's X and Y axes. ControlsBase
 * attaches it as a device whenever fewer than four real devices are found, so keyboard players
 * fill the empty slots.
 */
using UnityEngine;
using InControl;


namespace InControl
{
	public class Keyboard1Profile : UnityInputDeviceProfile
	{
		public Keyboard1Profile()
		{
			Name = "Keyboard1";
			Meta = "A simple keyboard profile appropriate for platformers and such.";

			SupportedPlatforms = new[] {
				"Windows", "Mac", "Linux"
			};

			// Sensitivity 1 and a zero lower dead zone mean key input is not scaled down or cut
			// off by a dead zone.
			Sensitivity = 1.0f;
			LowerDeadZone = 0.0f;

			// Every keyboard profile uses the same Return and Escape mappings, so each attached
			// keyboard device sees those two keys at the same time.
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
					Handle = "Q Key",
					Target = InputControlType.Action1,
					Source = KeyCodeButton( KeyCode.Q )
				},
				new InputControlMapping {
					Handle = "E Key",
					Target = InputControlType.Action2,
					Source = KeyCodeButton( KeyCode.E )
				},
				new InputControlMapping {
					Handle = "Z Key",
					Target = InputControlType.Action3,
					Source = KeyCodeButton( KeyCode.Z )
				},
				new InputControlMapping {
					Handle = "C Key",
					Target = InputControlType.Action4,
					Source = KeyCodeButton( KeyCode.C )
				}
			};

			// Each axis takes its negative key first: A and S give -1, and D and W give +1.
			AnalogMappings = new[] {
				new InputControlMapping {
					Handle = "Arrow Keys X",
					Target = InputControlType.LeftStickX,
					Source = KeyCodeAxis( KeyCode.A, KeyCode.D )
				},
				new InputControlMapping {
					Handle = "Arrow Keys Y",
					Target = InputControlType.LeftStickY,
					Source = KeyCodeAxis( KeyCode.S, KeyCode.W )
				}
			};
		}
	}
}
