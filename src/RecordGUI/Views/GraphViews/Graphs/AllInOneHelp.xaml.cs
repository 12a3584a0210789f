/*
 * Code-behind for a user control whose constructor only loads its XAML.
 */
namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    using System.Windows.Controls;

    public partial class AllInOneHelp : UserControl
    {
        public AllInOneHelp()
        {
            this.InitializeComponent();
        }
    }
}
