// Stand-in for the InControl input library: the devices, controls, keyboard profiles and manager
// that the game's input code reads. Pads have no driver here: the host sets their controls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl
{
    public enum InputControlType
    {
        None, LeftStickX, LeftStickY, RightStickX, RightStickY, DPadX, DPadY, LeftTrigger, RightTrigger,
        LeftBumper, RightBumper, LeftStickButton, RightStickButton, Action1, Action2, Action3, Action4,
        Button0, Button1, Start, Select, Back, Menu, Pause, System
    }

    public class InputControl
    {
        private float next;
        private bool before;

        public float Value { get; private set; }
        public bool IsPressed { get { return Value != 0; } }
        public bool WasPressed { get { return IsPressed && !before; } }

        /// <summary>The value taken at the device's next Update.</summary>
        public void Set(float value) { next = value; }

        internal void Update()
        {
            before = IsPressed;
            Value = next;
        }
    }

    public class InputDevice
    {
        private Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

        /// <summary>Pads by their number; keyboard profiles after every pad.</summary>
        public int SortOrder;
        public float LeftMotor, RightMotor;

        public InputDevice(int sortOrder) { SortOrder = sortOrder; }

        public InputControl GetControl(InputControlType type)
        {
            InputControl c;
            if (!controls.TryGetValue(type, out c)) controls[type] = c = new InputControl();
            return c;
        }

        public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
        public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
        public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
        public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
        public InputControl LeftBumper { get { return GetControl(InputControlType.LeftBumper); } }
        public InputControl RightBumper { get { return GetControl(InputControlType.RightBumper); } }
        public InputControl LeftStickButton { get { return GetControl(InputControlType.LeftStickButton); } }
        public InputControl RightStickButton { get { return GetControl(InputControlType.RightStickButton); } }
        public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
        public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
        public InputControl RightStickX { get { return GetControl(InputControlType.RightStickX); } }
        public InputControl RightStickY { get { return GetControl(InputControlType.RightStickY); } }
        public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
        public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }
        public float DPadX { get { return GetControl(InputControlType.DPadX).Value; } }
        public float DPadY { get { return GetControl(InputControlType.DPadY).Value; } }

        /// <summary>There is no motor here: the two speeds are kept.</summary>
        public void Vibrate(float leftMotor, float rightMotor)
        {
            LeftMotor = leftMotor;
            RightMotor = rightMotor;
        }

        public virtual void Update()
        {
            foreach (InputControl c in controls.Values) c.Update();
        }
    }

    public class InputControlSource
    {
        internal Func<float> read;
    }

    public class InputControlMapping
    {
        public string Handle;
        public InputControlType Target;
        public InputControlSource Source;
    }

    public class UnityInputDeviceProfile
    {
        public string Name, Meta;
        public string[] SupportedPlatforms;
        public float Sensitivity = 1, LowerDeadZone;
        public InputControlMapping[] ButtonMappings = new InputControlMapping[0], AnalogMappings = new InputControlMapping[0];

        /// <summary>1 while one of the keys is held.</summary>
        protected static InputControlSource KeyCodeButton(params KeyCode[] keys)
        {
            return new InputControlSource { read = () => keys.Any(Input.GetKey) ? 1 : 0 };
        }

        /// <summary>-1 with the negative key, +1 with the positive one, 0 with neither or both.</summary>
        protected static InputControlSource KeyCodeAxis(KeyCode negative, KeyCode positive)
        {
            return new InputControlSource { read = () => (Input.GetKey(negative) ? -1 : 0) + (Input.GetKey(positive) ? 1 : 0) };
        }
    }

    /// <summary>A device whose controls follow the keys of its profile.</summary>
    public class UnityInputDevice : InputDevice
    {
        private UnityInputDeviceProfile profile;

        public UnityInputDevice(UnityInputDeviceProfile profile) : base(int.MaxValue) { this.profile = profile; }

        public override void Update()
        {
            foreach (InputControlMapping m in profile.ButtonMappings) GetControl(m.Target).Set(m.Source.read());
            foreach (InputControlMapping m in profile.AnalogMappings)
            {
                float v = m.Source.read() * profile.Sensitivity;
                GetControl(m.Target).Set(Math.Abs(v) < profile.LowerDeadZone ? 0 : v);
            }
            base.Update();
        }
    }

    public static class InputManager
    {
        public static bool EnableXInput;
        public static readonly List<InputDevice> Devices = new List<InputDevice>();

        /// <summary>Empties the list, then attaches a device for each pad plugged in.</summary>
        public static void Setup()
        {
            Devices.Clear();
            for (int i = 1; i <= Input.GetJoystickNames().Length; i++) AttachDevice(new InputDevice(i));
        }

        public static void AttachDevice(InputDevice device)
        {
            Devices.Add(device);
            Sort(0, Devices.Count - 1);
        }

        public static void Update()
        {
            foreach (InputDevice d in Devices) d.Update();
        }

        /// <summary>
        /// Quicksort with the pivot at the middle and Hoare's partition, as the engine's runtime
        /// sorted a list: devices of equal SortOrder change places, and the keyboard profiles'
        /// attach order relies on it.
        /// </summary>
        private static void Sort(int lo0, int hi0)
        {
            if (lo0 >= hi0) return;
            int lo = lo0, hi = hi0, pivot = Devices[lo + (hi - lo) / 2].SortOrder;
            while (lo <= hi)
            {
                while (Devices[lo].SortOrder < pivot) lo++;
                while (pivot < Devices[hi].SortOrder) hi--;
                if (lo <= hi)
                {
                    InputDevice d = Devices[lo];
                    Devices[lo++] = Devices[hi];
                    Devices[hi--] = d;
                }
            }
            Sort(lo0, hi);
            Sort(lo, hi0);
        }
    }
}
