// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the chart surface. It holds the axes, the series, a modifier and a
// viewport manager, sets the axes' visible ranges and exports itself as an image; it draws no series.
namespace Abt.Controls.SciChart.Visuals
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Abt.Controls.SciChart.ChartModifiers;
    using Abt.Controls.SciChart.Visuals.Axes;

    public class SciChartSurface : Control
    {
        #region Dependency properties

        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
            nameof(XAxis), typeof(IAxis), typeof(SciChartSurface), new PropertyMetadata(null, OnAxisChanged));

        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(
            nameof(YAxis), typeof(IAxis), typeof(SciChartSurface), new PropertyMetadata(null, OnAxisChanged));

        public static readonly DependencyProperty SeriesSourceProperty = DependencyProperty.Register(
            nameof(SeriesSource), typeof(IEnumerable<IChartSeriesViewModel>), typeof(SciChartSurface),
            new PropertyMetadata(null, (d, e) => ((SciChartSurface)d).UpdateVisibleRanges()));

        public static readonly DependencyProperty ChartModifierProperty = DependencyProperty.Register(
            nameof(ChartModifier), typeof(ChartModifierBase), typeof(SciChartSurface),
            new PropertyMetadata(null, (d, e) => ((SciChartSurface)d).UpdateModifierDataContext()));

        public static readonly DependencyProperty ViewportManagerProperty = DependencyProperty.Register(
            nameof(ViewportManager), typeof(ViewportManagerBase), typeof(SciChartSurface));

        #endregion

        #region Field

        private readonly List<IAxis> xAxes = new List<IAxis>();

        #endregion

        #region Constructor

        public SciChartSurface()
        {
            this.XAxes = new ReadOnlyCollection<IAxis>(this.xAxes);
            this.Loaded += (sender, e) => this.UpdateVisibleRanges();
            this.SizeChanged += (sender, e) => this.UpdateVisibleRanges();
            this.DataContextChanged += (sender, e) => this.UpdateModifierDataContext();
        }

        #endregion

        #region Props

        public IAxis XAxis
        {
            get => (IAxis)this.GetValue(XAxisProperty);
            set => this.SetValue(XAxisProperty, value);
        }

        public IAxis YAxis
        {
            get => (IAxis)this.GetValue(YAxisProperty);
            set => this.SetValue(YAxisProperty, value);
        }

        public IEnumerable<IChartSeriesViewModel> SeriesSource
        {
            get => (IEnumerable<IChartSeriesViewModel>)this.GetValue(SeriesSourceProperty);
            set => this.SetValue(SeriesSourceProperty, value);
        }

        public ChartModifierBase ChartModifier
        {
            get => (ChartModifierBase)this.GetValue(ChartModifierProperty);
            set => this.SetValue(ChartModifierProperty, value);
        }

        public ViewportManagerBase ViewportManager
        {
            get => (ViewportManagerBase)this.GetValue(ViewportManagerProperty);
            set => this.SetValue(ViewportManagerProperty, value);
        }

        /// <summary>
        /// Here this is a read-only view that OnAxisChanged keeps in step with XAxis, so it holds
        /// at most one axis; in SciChart, XAxes is an axis collection to which several X axes can
        /// be added.
        /// </summary>
        public ReadOnlyCollection<IAxis> XAxes { get; }

        protected override IEnumerator LogicalChildren => new[] { this.XAxis, this.YAxis }.OfType<AxisBase>().GetEnumerator();

        #endregion

        #region Methods

        /// <summary>
        /// The key is ignored in this stub, unlike SciChart, which uses it to apply the runtime
        /// license.
        /// </summary>
        public static void SetRuntimeLicenseKey(string licenseKey)
        {
        }

        public BitmapSource ExportToBitmapSource()
        {
            var size = new Size(Math.Max(1, Math.Ceiling(this.ActualWidth)), Math.Max(1, Math.Ceiling(this.ActualHeight)));
            var visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawRectangle(new VisualBrush(this), null, new Rect(size));
            }

            var bitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return bitmap;
        }

        internal RenderPassInfo CreateRenderPassInfo()
        {
            List<IChartSeriesViewModel> series = (this.SeriesSource ?? Enumerable.Empty<IChartSeriesViewModel>()).Where(s => s != null).ToList();
            return new RenderPassInfo(
                series.Select(s => s.DataSeries).Where(s => s != null).ToList(),
                series.Select(s => s.RenderSeries).Where(s => s != null).ToList());
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(this.Background ?? Brushes.Transparent, null, new Rect(this.RenderSize));
        }

        /// <summary>
        /// Only double clicks reach the modifier here, and only when its ExecuteOn is
        /// MouseDoubleClick; SciChart also passes mouse down, move, up and wheel events to its
        /// modifiers.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ChartModifierBase modifier = this.ChartModifier;
            if (modifier != null && modifier.ExecuteOn == ExecuteOn.MouseDoubleClick)
            {
                modifier.OnModifierDoubleClick(new ModifierMouseArgs(e.GetPosition(this)));
            }
        }

        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var surface = (SciChartSurface)d;
            if (e.OldValue is AxisBase oldAxis)
            {
                surface.RemoveLogicalChild(oldAxis);
            }

            if (e.NewValue is AxisBase newAxis)
            {
                surface.AddLogicalChild(newAxis);
            }

            if (e.Property == XAxisProperty)
            {
                surface.xAxes.Clear();
                if (e.NewValue != null)
                {
                    surface.xAxes.Add((IAxis)e.NewValue);
                }
            }
        }

        private void UpdateVisibleRanges()
        {
            ViewportManagerBase manager = this.ViewportManager;
            if (manager == null)
            {
                return;
            }

            if (this.XAxis != null)
            {
                this.XAxis.VisibleRange = manager.CalculateNewXRange(this.XAxis);
            }

            if (this.YAxis != null)
            {
                this.YAxis.VisibleRange = manager.CalculateNewYRange(this.YAxis, this.CreateRenderPassInfo());
            }
        }

        private void UpdateModifierDataContext()
        {
            if (this.ChartModifier != null)
            {
                this.ChartModifier.DataContext = this.DataContext;
            }
        }

        #endregion
    }
}
