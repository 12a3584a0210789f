// Stand-in for Melvitia.Turtle.ControlLibrary: the event of a flag that changed, with its new value.
namespace Melvitia.Turtle.ControlLibrary.EventHandlers
{
    using System;

    public delegate void BoolChangeEventHandler(object sender, BoolChangeEventArgs e);

    public class BoolChangeEventArgs : EventArgs
    {
        public BoolChangeEventArgs(bool value)
        {
            this.Value = value;
        }

        public bool Value { get; }
    }
}
