/*
 * Code-behind for a user control whose constructor only loads its XAML.
 */
namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    using System.Windows.Controls;

    public partial class PrintPreview : UserControl
    {
        public PrintPreview()
        {
            this.InitializeComponent();
        }
    }
}
