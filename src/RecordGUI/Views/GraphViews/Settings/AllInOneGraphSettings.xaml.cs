/*
 * Code-behind for a XAML user control; its constructor only loads the markup.
 */
namespace Melvitia.Record.RecordGUI.Views.GraphViews.Settings
{
    using System.Windows.Controls;

    public partial class AllInOneGraphSettings : UserControl
    {
        public AllInOneGraphSettings()
        {
            this.InitializeComponent();
        }
    }
}
