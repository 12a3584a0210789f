/*
 * Hosts XAML content in a grid and lets disposal drop that content and its data context.
 */
namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    using System;
    using System.Windows.Controls;

    public partial class GraphAllInOneBinarWrap : UserControl, IDisposable
    {
        public GraphAllInOneBinarWrap()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Removes the grid's children and clears the data context; repeated calls are harmless.
        /// </summary>
        public void Dispose()
        {
            this.grid.Children.Clear();
            this.DataContext = null;
        }
    }
}
