/*
 * A chart modifier that, on a double click, returns the shared X axis to its automatic range. It
 * chooses the all-in-one or the channel-by-channel settings depending on which view model is its
 * DataContext.
 */
using System;
using System.Windows;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.ChartModifiers;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    public class CustomZoomExtentsModifier : ChartModifierBase
    {
        private TimeSpan Duration
        {
            get;
            set;
        }

        public CustomZoomExtentsModifier()
        {
            // Ties the modifier to mouse double clicks.
            this.ExecuteOn = Abt.Controls.SciChart.ChartModifiers.ExecuteOn.MouseDoubleClick;

            this.Duration = TimeSpan.FromMilliseconds(500.0);
        }

        /// <summary>
        /// Any other DataContext type, or null, leaves the range unchanged.
        /// </summary>
        public override void OnModifierDoubleClick(ModifierMouseArgs e)
        {
            if (this.DataContext is AllInOneItemViewModel)
            {
                (this.DataContext as AllInOneItemViewModel).GraphSettingsData.GraphAllInOneSettings.AxesXSettings.AutoSharedXRange();
            }
            else if (this.DataContext is GraphItemViewModel)
            {
                (this.DataContext as GraphItemViewModel).GraphSettingsData.GraphChanByChanSetting.AxesXSettings.AutoSharedXRange();
            }
        }
    }
}
