// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): a drawn chart line and the colour override of its points.
namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    using System;
    using System.Windows.Media;

    using Abt.Controls.SciChart.Model.DataSeries;

    public interface IRenderableSeries
    {
        IDataSeries DataSeries { get; set; }

        bool IsVisible { get; set; }
    }

    public interface IPaletteProvider
    {
        Color? OverrideColor(IRenderableSeries series, IComparable xValue, double yValue);
    }
}
