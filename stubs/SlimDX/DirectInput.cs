// Stand-in for SlimDX.DirectInput (DirectInput keyboards and joysticks through SlimDX): no input device
// here, so enumeration finds none and a state shows nothing pressed. The keyboard comes through WinForms.
using System;
using System.Collections.Generic;

namespace SlimDX.DirectInput
{
    public enum DeviceClass { Keyboard = 3, GameController = 4 }

    [Flags]
    public enum DeviceEnumerationFlags { AllDevices = 0, AttachedOnly = 1 }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; set; }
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
    }

    public class Joystick : IDisposable
    {
        public Joystick(DirectInput directInput, Guid device) { }
        public void Acquire() { }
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
