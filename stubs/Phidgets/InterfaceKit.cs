// Plain stand-in for the Phidget21 .NET library's InterfaceKit, a touch sensor board. No board is
// on these machines, so open() attaches nothing and no event is ever raised.
namespace Phidgets
{
    using Phidgets.Events;

    public class InterfaceKit
    {
#pragma warning disable 0067
        public event AttachEventHandler Attach;

        public event InputChangeEventHandler InputChange;
#pragma warning restore 0067

        public void open()
        {
        }
    }
}

namespace Phidgets.Events
{
    using System;

    public delegate void AttachEventHandler(object sender, AttachEventArgs e);

    public delegate void InputChangeEventHandler(object sender, InputChangeEventArgs e);

    public class AttachEventArgs : EventArgs
    {
    }

    public class InputChangeEventArgs : EventArgs
    {
        public int Index { get; }

        public bool Value { get; }
    }
}
