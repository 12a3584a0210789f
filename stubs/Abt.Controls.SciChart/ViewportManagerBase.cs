// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the hook that chooses the axes' visible ranges for the series
// a surface shows.
namespace Abt.Controls.SciChart
{
    using System.Collections.Generic;

    using Abt.Controls.SciChart.Model.DataSeries;
    using Abt.Controls.SciChart.Visuals.Axes;
    using Abt.Controls.SciChart.Visuals.RenderableSeries;

    public class RenderPassInfo
    {
        #region Constructor

        public RenderPassInfo(IList<IDataSeries> pointSeries, IList<IRenderableSeries> renderableSeries)
        {
            this.PointSeries = pointSeries;
            this.RenderableSeries = renderableSeries;
        }

        #endregion

        #region Props

        public IList<IDataSeries> PointSeries { get; }

        public IList<IRenderableSeries> RenderableSeries { get; }

        #endregion
    }

    public abstract class ViewportManagerBase
    {
        #region Methods

        public IRange CalculateNewXRange(IAxis xAxis)
        {
            return this.OnCalculateNewXRange(xAxis);
        }

        public IRange CalculateNewYRange(IAxis yAxis, RenderPassInfo renderPassInfo)
        {
            return this.OnCalculateNewYRange(yAxis, renderPassInfo);
        }

        protected abstract IRange OnCalculateNewXRange(IAxis xAxis);

        protected abstract IRange OnCalculateNewYRange(IAxis yAxis, RenderPassInfo renderPassInfo);

        #endregion
    }
}
