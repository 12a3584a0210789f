// Stand-in for Melvitia.Turtle.ControlLibrary: the alarm ranges of a chart line, and the alarm colour of its points that fall
// inside one.
namespace Melvitia.Turtle.ControlLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;

    using Abt.Controls.SciChart.Visuals.RenderableSeries;

    public class AlarmPaletteProvider : IPaletteProvider
    {
        #region Constructor

        public AlarmPaletteProvider(bool isOnline)
        {
            this.IsOnline = isOnline;
        }

        #endregion

        #region Props

        public bool IsOnline { get; }

        public List<AlarmRange> AlarmRanges { get; } = new List<AlarmRange>();

        #endregion

        #region Methods

        public Color? OverrideColor(IRenderableSeries series, IComparable xValue, double yValue)
        {
            if (xValue is DateTime time
                && this.AlarmRanges.Any(r => r.StartPoint.X <= time && (!r.EndPoint.X.HasValue || time <= r.EndPoint.X)))
            {
                return System.Windows.Media.Colors.Red;
            }

            return null;
        }

        #endregion
    }

    public class AlarmRange
    {
        public AlarmRange(DateTime startTime)
        {
            this.StartPoint.X = startTime;
        }

        public AlarmPoint StartPoint { get; } = new AlarmPoint();

        public AlarmPoint EndPoint { get; } = new AlarmPoint();

        public bool IsUsed => this.StartPoint.IsUsed && this.EndPoint.IsUsed;
    }

    public class AlarmPoint
    {
        public DateTime? X { get; set; }

        public double? Y { get; set; }

        public bool WasDrawn { get; set; }

        public bool LabelShared { get; set; }

        public bool IsUsed => this.WasDrawn;
    }
}
