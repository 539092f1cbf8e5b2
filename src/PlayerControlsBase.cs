/*
 * Wraps one InControl input device for a player, and every query returns false or 0 while no
 * device is set. At Start, if no device was assigned and index is 1 or more, it takes the device
 * at position index-1 in InControl's device list, provided the list is long enough. Button queries
 * use WasPressed, which is true only on the frame a press begins. GetSelect_Quit is the exception:
 * it uses IsPressed and stays true while held. Stick, d-pad and trigger queries return the
 * device's current values.
 */
using UnityEngine;
using InControl;

[AddComponentMenu("Utils/Input/PlayerControlsBase")]
public class PlayerControlsBase : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// One-based device slot; with 0 or less, Start leaves iDevice as it is.
    /// </summary>
    public int index;
    public InputDevice iDevice;

    #endregion

    #region Controls Methods

    private void Start()
    {
        // For example, index 2 with two devices connected takes Devices[1]; with only one device,
        // nothing is assigned.
        if ((iDevice == null) && index > 0 && InputManager.Devices.Count >= index)
            iDevice = InputManager.Devices[index-1];
    }

    /// <summary>
    /// Passes the left and right motor strengths to the device; with no device it does nothing.
    /// </summary>
    public void SetRumble(float left, float right)
    {
        if (iDevice != null)
            iDevice.Vibrate(left, right);
    }

    /// <summary>
    /// True when either the mapped Action1 or the raw Button0 control was pressed this frame.
    /// </summary>
    public bool GetA_Select()
    {
        if (iDevice != null)
            return iDevice.Action1.WasPressed || iDevice.GetControl(InputControlType.Button0).WasPressed;

        return false;
    }

    /// <summary>
    /// Same as GetA_Select, for Action2 or the raw Button1 control.
    /// </summary>
    public bool GetB_Select()
    {
        if (iDevice != null)
            return iDevice.Action2.WasPressed || iDevice.GetControl(InputControlType.Button1).WasPressed;

        return false;
    }

    /// <summary>
    /// Uses IsPressed, so it reports true on every frame Select or Back is held, not only the
    /// first.
    /// </summary>
    public bool GetSelect_Quit()
    {
        if (iDevice != null)
            return iDevice.GetControl(InputControlType.Select).IsPressed || iDevice.GetControl(InputControlType.Back).IsPressed;

        return false;
    }

    public bool GetA()
	{
        if (iDevice != null)
            return iDevice.Action1.WasPressed;

        return false;
	}

    public bool GetB()
    {
        if (iDevice != null)
            return iDevice.Action2.WasPressed;

        return false;
    }

    public bool GetX()
    {
        if (iDevice != null)
            return iDevice.Action3.WasPressed;

        return false;
    }

    public bool GetY()
    {
        if (iDevice != null)
            return iDevice.Action4.WasPressed;

        return false;
    }

    /// <summary>
    /// Any of four controls counts as start: Start, Menu, Pause or System.
    /// </summary>
    public bool GetStart()
    {
        if (iDevice != null)
            return iDevice.GetControl(InputControlType.Start).WasPressed ||
                   iDevice.GetControl(InputControlType.Menu).WasPressed  ||
                   iDevice.GetControl(InputControlType.Pause).WasPressed ||
                   iDevice.GetControl(InputControlType.System).WasPressed;

        return false;
    }

    /// <summary>
    /// Select or Back; unlike GetSelect_Quit, this fires only on the first frame of the press.
    /// </summary>
    public bool GetSelect()
    {
        if (iDevice != null)
            return iDevice.GetControl(InputControlType.Select).WasPressed ||
                   iDevice.GetControl(InputControlType.Back).WasPressed;

        return false;
    }

    public bool GetLB()
    {
        if (iDevice != null)
            return iDevice.LeftBumper.WasPressed;

        return false;
    }

    public bool GetRB()
    {
        if (iDevice != null)
            return iDevice.RightBumper.WasPressed;

        return false;
    }

    public bool GetLS()
    {
        if (iDevice != null)
            return iDevice.LeftStickButton.WasPressed;

        return false;
    }

    public bool GetRS()
    {
        if (iDevice != null)
            return iDevice.RightStickButton.WasPressed;

        return false;
    }

    /// <summary>
    /// Left-stick X value from the device, or 0 with no device.
    /// </summary>
    public float LS_X()
    {
        if (iDevice != null)
            return iDevice.LeftStickX.Value;

        return 0;
    }

    public float LS_Y()
    {
        if (iDevice != null)
            return iDevice.LeftStickY.Value;

        return 0;
    }

    public float RS_X()
    {
        if (iDevice != null)
            return iDevice.RightStickX.Value;

        return 0;
    }

    public float RS_Y()
    {
        if (iDevice != null)
            return iDevice.RightStickY.Value;

        return 0;
    }

    public float DP_X()
    {
        if (iDevice != null)
        {
            return iDevice.DPadX;
        }
        return 0;
    }

    public float DP_Y()
    {
        if (iDevice != null)
        {
            return iDevice.DPadY;
        }
        return 0;
    }

    /// <summary>
    /// Left trigger's current value, or 0 with no device.
    /// </summary>
    public float LT()
    {
        if (iDevice != null)
            return iDevice.LeftTrigger.Value;

        return 0;
    }

    public float RT()
    {
        if (iDevice != null)
            return iDevice.RightTrigger.Value;

        return 0;
    }

    #endregion

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
