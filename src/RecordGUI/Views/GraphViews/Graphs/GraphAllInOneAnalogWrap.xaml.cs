/*
 * Hosts XAML content in a grid and releases that content and its data context when disposed.
 */
namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    using System;
    using System.Windows.Controls;

    public partial class GraphAllInOneAnalogWrap : UserControl, IDisposable
    {
        public GraphAllInOneAnalogWrap()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only detaches content: it empties the grid and clears the binding source, and calling it
        /// again does no harm.
        /// </summary>
        public void Dispose()
        {
            this.grid.Children.Clear();
            this.DataContext = null;
        }
    }
}
