/*
 * Code-behind for a XAML user control; its constructor only loads the markup.
 */
namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    using System.Windows.Controls;

    public partial class GraphChanByChan : UserControl
    {
        public GraphChanByChan()
        {
            this.InitializeComponent();
        }
    }
}
