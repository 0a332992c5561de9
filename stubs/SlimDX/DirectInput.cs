// Stand-in for SlimDX.DirectInput (DirectInput keyboards and joysticks through SlimDX): no input device
// here, so enumeration finds none and a state shows nothing pressed. The keyboard comes through WinForms.
using System;
using System.Collections.Generic;

namespace SlimDX.DirectInput
{
    public enum DeviceClass { All = 0, Keyboard = 3, GameController = 4 }

    [Flags]
    public enum DeviceEnumerationFlags { AllDevices = 0, AttachedOnly = 1 }

    [Flags]
    public enum CooperativeLevel { Exclusive = 1, Nonexclusive = 2, Foreground = 4, Background = 8 }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; set; }
        public string InstanceName { get; set; } = "";
        public string ProductName { get; set; } = "";
    }

    public class DirectInput : IDisposable
    {
        public IList<DeviceInstance> GetDevices(DeviceClass deviceClass, DeviceEnumerationFlags flags) => new List<DeviceInstance>();
        public void Dispose() { }
    }

    public class JoystickState
    {
        public int X { get; set; }
        public int Y { get; set; }
        public bool[] GetButtons() => new bool[128];
        public int[] GetPointOfViewControllers() => new[] { -1, -1, -1, -1 };
    }

    public class Joystick : IDisposable
    {
        public Joystick(DirectInput directInput, Guid device) { }
        public void SetCooperativeLevel(IntPtr window, CooperativeLevel level) { }
        public void Acquire() { }
        public void Unacquire() { }
        public void Poll() { }
        public JoystickState GetCurrentState() => new JoystickState();
        public void Dispose() { }
    }

    public class Keyboard : IDisposable
    {
        public Keyboard(DirectInput directInput) { }
        public void Dispose() { }
    }
}
