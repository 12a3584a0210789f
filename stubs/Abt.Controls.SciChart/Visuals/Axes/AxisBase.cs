// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the axes of a surface. They keep their settings and visible range
// and measure the extent of the surface's series; they draw nothing.
namespace Abt.Controls.SciChart.Visuals.Axes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;

    public abstract class AxisBase : FrameworkElement, IAxis
    {
        #region Dependency properties

        public static readonly DependencyProperty VisibleRangeProperty = DependencyProperty.Register(
            nameof(VisibleRange), typeof(IRange), typeof(AxisBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AutoRangeProperty = DependencyProperty.Register(
            nameof(AutoRange), typeof(AutoRange), typeof(AxisBase), new PropertyMetadata(AutoRange.Once));

        public static readonly DependencyProperty IdProperty = DependencyProperty.Register(
            nameof(Id), typeof(string), typeof(AxisBase));

        public static readonly DependencyProperty LabelProviderProperty = DependencyProperty.Register(
            nameof(LabelProvider), typeof(NumericLabelProvider), typeof(AxisBase));

        public static readonly DependencyProperty AutoTicksProperty = DependencyProperty.Register(
            nameof(AutoTicks), typeof(bool), typeof(AxisBase), new PropertyMetadata(true));

        #endregion

        #region Constructor

        protected AxisBase(IRange visibleRange)
        {
            this.VisibleRange = visibleRange;
        }

        #endregion

        #region Props

        public IRange VisibleRange
        {
            get => (IRange)this.GetValue(VisibleRangeProperty);
            set => this.SetCurrentValue(VisibleRangeProperty, value);
        }

        public AutoRange AutoRange
        {
            get => (AutoRange)this.GetValue(AutoRangeProperty);
            set => this.SetValue(AutoRangeProperty, value);
        }

        public string Id
        {
            get => (string)this.GetValue(IdProperty);
            set => this.SetValue(IdProperty, value);
        }

        public NumericLabelProvider LabelProvider
        {
            get => (NumericLabelProvider)this.GetValue(LabelProviderProperty);
            set => this.SetValue(LabelProviderProperty, value);
        }

        public bool AutoTicks
        {
            get => (bool)this.GetValue(AutoTicksProperty);
            set => this.SetValue(AutoTicksProperty, value);
        }

        #endregion

        #region Methods

        public IRange GetMaximumRange()
        {
            SciChartSurface surface = this.Parent as SciChartSurface;
            return surface == null ? null : this.ToRange(surface.CreateRenderPassInfo().PointSeries.SelectMany(s => s.XValues.Cast<IComparable>()));
        }

        /// <summary>
        /// Every series in the pass counts here, whatever its YAxisId, unlike SciChart, which
        /// measures only the series bound to this axis.
        /// </summary>
        public IRange CalculateYRange(RenderPassInfo renderPassInfo)
        {
            return this.ToRange(renderPassInfo.PointSeries.SelectMany(s => s.YValues.Cast<IComparable>()));
        }

        protected abstract IRange ToRange(IEnumerable<IComparable> values);

        #endregion
    }

    public class DateTimeAxis : AxisBase
    {
        public DateTimeAxis()
            : base(new DateRange(DateTime.MinValue, DateTime.MaxValue))
        {
        }

        protected override IRange ToRange(IEnumerable<IComparable> values)
        {
            List<DateTime> dates = values.OfType<DateTime>().ToList();
            return dates.Count == 0 ? null : new DateRange(dates.Min(), dates.Max());
        }
    }

    public class NumericAxis : AxisBase
    {
        public NumericAxis()
            : base(new DoubleRange(0, 10))
        {
        }

        protected override IRange ToRange(IEnumerable<IComparable> values)
        {
            List<double> numbers = values.Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)).Where(v => !double.IsNaN(v)).ToList();
            return numbers.Count == 0 ? null : new DoubleRange(numbers.Min(), numbers.Max());
        }
    }
}
