// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): a pane of a group of charts.
namespace Abt.Controls.SciChart
{
    using System.Windows.Input;

    public interface IChildPane
    {
        string Title { get; set; }

        ICommand ClosePaneCommand { get; set; }

        void ZoomExtents();
    }
}
