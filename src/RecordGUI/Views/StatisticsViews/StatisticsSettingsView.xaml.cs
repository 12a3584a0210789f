/*
 * Code-behind for a XAML user control; its constructor only loads the markup.
 */
namespace Melvitia.Record.RecordGUI.Views.StatisticsViews
{
    using System.Windows.Controls;

    public partial class StatisticsSettingsView : UserControl
    {
        public StatisticsSettingsView()
        {
            this.InitializeComponent();
        }
    }
}
