/// <summary>
/// Names stick and axis groups and supported joystick kinds, each with none as a no-selection
/// value.
/// </summary>
public enum AnalogTypes
{
    Left,
    Right,
    DPad,
    LTRT,
    none
}

public enum AxisTypes
{
    Horizontal,
    Vertical,
    DPadH,
    DPadV,
    none
}

public enum JoystickType
{
    ps3,
    ps2,
    xbox,
    ouya,
    usb,
    none
}
