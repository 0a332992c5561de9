// Stand-in for the DirectInput joystick wrapper (a device: none here). It delivers what a pad would send,
// by name (JOYCODE_1_BUTTON1, JOYCODE_1_HATSWITCHL, ...), through Raise, on the owner's UI thread.
using System;
using System.Windows.Forms;

namespace Login
{
    public class JoyEventArgs : EventArgs
    {
        public string Name { get; }
        public bool JoyDown { get; }

        public JoyEventArgs(string name, bool joyDown)
        {
            Name    = name;
            JoyDown = joyDown;
        }
    }

    public class DirectInput
    {
        public delegate void DIJoyButtonDownHandler(object sender, JoyEventArgs e);

        public event DIJoyButtonDownHandler OnJoyInput;

        readonly Control m_owner;

        public DirectInput(Control owner)
        {
            m_owner = owner;
        }

        public void Raise(string name, bool joyDown)
        {
            JoyEventArgs e = new JoyEventArgs(name, joyDown);
            if (m_owner.InvokeRequired)
                m_owner.Invoke(new Action(() => OnJoyInput?.Invoke(this, e)));
            else
                OnJoyInput?.Invoke(this, e);
        }
    }
}
