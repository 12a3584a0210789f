/*
 * Print layout holding an analog part and a binary part; the parameterless constructor passes
 * false, so both parts are shown.
 */
namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class GraphAllInOnePrintView : UserControl
    {
        public GraphAllInOnePrintView()
            : this(false)
        {
        }

        public GraphAllInOnePrintView(bool onlyBinar)
        {
            this.InitializeComponent();
            // With onlyBinar set, the analog part is collapsed and the binary part is placed in
            // grid row 1.
            if (onlyBinar)
            {
                this.analogPart.Visibility = Visibility.Collapsed;
                Grid.SetRow(this.binarPart, 1);
            }
        }
    }
}
