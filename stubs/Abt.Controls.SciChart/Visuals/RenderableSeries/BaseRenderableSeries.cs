// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the line series and their rollover marker. They keep a line's data
// and look for the surface; they draw nothing.
namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using Abt.Controls.SciChart.Model.DataSeries;

    public abstract class BaseRenderableSeries : Control, IRenderableSeries
    {
        #region Dependency properties

        public static readonly DependencyProperty DataSeriesProperty = DependencyProperty.Register(
            nameof(DataSeries), typeof(IDataSeries), typeof(BaseRenderableSeries));

        public static readonly DependencyProperty PaletteProviderProperty = DependencyProperty.Register(
            nameof(PaletteProvider), typeof(IPaletteProvider), typeof(BaseRenderableSeries));

        public static readonly DependencyProperty SeriesColorProperty = DependencyProperty.Register(
            nameof(SeriesColor), typeof(Color), typeof(BaseRenderableSeries));

        public static readonly DependencyProperty YAxisIdProperty = DependencyProperty.Register(
            nameof(YAxisId), typeof(string), typeof(BaseRenderableSeries));

        public static new readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            nameof(IsVisible), typeof(bool), typeof(BaseRenderableSeries), new PropertyMetadata(true));

        public static readonly DependencyProperty RolloverMarkerTemplateProperty = DependencyProperty.Register(
            nameof(RolloverMarkerTemplate), typeof(ControlTemplate), typeof(BaseRenderableSeries));

        #endregion

        #region Props

        public IDataSeries DataSeries
        {
            get => (IDataSeries)this.GetValue(DataSeriesProperty);
            set => this.SetValue(DataSeriesProperty, value);
        }

        public IPaletteProvider PaletteProvider
        {
            get => (IPaletteProvider)this.GetValue(PaletteProviderProperty);
            set => this.SetValue(PaletteProviderProperty, value);
        }

        public Color SeriesColor
        {
            get => (Color)this.GetValue(SeriesColorProperty);
            set => this.SetValue(SeriesColorProperty, value);
        }

        public string YAxisId
        {
            get => (string)this.GetValue(YAxisIdProperty);
            set => this.SetValue(YAxisIdProperty, value);
        }

        public new bool IsVisible
        {
            get => (bool)this.GetValue(IsVisibleProperty);
            set => this.SetValue(IsVisibleProperty, value);
        }

        public ControlTemplate RolloverMarkerTemplate
        {
            get => (ControlTemplate)this.GetValue(RolloverMarkerTemplateProperty);
            set => this.SetValue(RolloverMarkerTemplateProperty, value);
        }

        #endregion
    }

    public class FastLineRenderableSeries : BaseRenderableSeries
    {
        public static readonly DependencyProperty IsDigitalLineProperty = DependencyProperty.Register(
            nameof(IsDigitalLine), typeof(bool), typeof(FastLineRenderableSeries));

        /// <summary>
        /// Here IsDigitalLine is only stored; in SciChart it makes the line draw as steps between
        /// points.
        /// </summary>
        public bool IsDigitalLine
        {
            get => (bool)this.GetValue(IsDigitalLineProperty);
            set => this.SetValue(IsDigitalLineProperty, value);
        }
    }

    public class PointMarker : Control
    {
    }
}
