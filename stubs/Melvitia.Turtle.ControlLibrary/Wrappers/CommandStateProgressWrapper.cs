// Stand-in for Melvitia.Turtle.ControlLibrary: a command of the host (the export to the database) with the callbacks through
// which it reports its running state and progress.
namespace Melvitia.Turtle.ControlLibrary.Wrappers
{
    using System;

    using Melvitia.GUICompoment.MVVMCommon;

    public class CommandStateProgressWrapper
    {
        public RelayCommand Command { get; set; }

        public Action<bool> StateChangedAction { get; set; }

        public Action<int> ProgressChangedAction { get; set; }
    }
}
