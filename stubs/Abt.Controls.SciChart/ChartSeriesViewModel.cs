// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): a chart line for binding, its data with its look.
namespace Abt.Controls.SciChart
{
    using Abt.Controls.SciChart.Model.DataSeries;
    using Abt.Controls.SciChart.Visuals.RenderableSeries;

    public interface IChartSeriesViewModel
    {
        IDataSeries DataSeries { get; }

        IRenderableSeries RenderSeries { get; }
    }

    public class ChartSeriesViewModel : IChartSeriesViewModel
    {
        #region Constructor

        public ChartSeriesViewModel(IDataSeries dataSeries, IRenderableSeries renderSeries)
        {
            this.DataSeries = dataSeries;
            this.RenderSeries = renderSeries;
        }

        #endregion

        #region Props

        public IDataSeries DataSeries { get; }

        public IRenderableSeries RenderSeries { get; }

        #endregion
    }
}
