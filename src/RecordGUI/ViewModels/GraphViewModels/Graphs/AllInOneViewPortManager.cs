/*
 * Supplies the chart's axis ranges. An X axis set to auto-range always or once takes its full data
 * range, and a Y axis set to always auto-range takes the range computed for the current render
 * pass. In every other case, or when no defined range comes back, the axis keeps its visible
 * range.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Abt.Controls.SciChart.Model.DataSeries;


namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    public class AllInOneViewPortManager : ViewportManagerBase
    {

        protected override IRange OnCalculateNewXRange(IAxis xAxis)
        {
            if (xAxis.AutoRange == AutoRange.Always || xAxis.AutoRange == AutoRange.Once)
            {
                IRange maximumRange = xAxis.GetMaximumRange();
                if (maximumRange != null && maximumRange.IsDefined)
                {
                    return maximumRange;
                }
            }

            return xAxis.VisibleRange;
        }

        /// <summary>
        /// Unlike the X axis, AutoRange.Once is not recalculated here, and nothing is recalculated
        /// when the render pass has no point or renderable series.
        /// </summary>
        protected override IRange OnCalculateNewYRange(IAxis yAxis, RenderPassInfo renderPassInfo)
        {
            if (yAxis.AutoRange == AutoRange.Always && renderPassInfo.PointSeries != null && renderPassInfo.RenderableSeries != null)
            {
                IRange yRange = yAxis.CalculateYRange(renderPassInfo);
                if (yRange != null && yRange.IsDefined)
                {
                    return yRange;
                }
            }

            return yAxis.VisibleRange;
        }
    }

}
