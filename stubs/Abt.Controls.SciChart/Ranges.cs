// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the ranges an axis shows or measures.
namespace Abt.Controls.SciChart
{
    using System;

    public interface IRange
    {
        IComparable Min { get; }

        IComparable Max { get; }

        bool IsDefined { get; }
    }

    public abstract class Range<T> : IRange
        where T : struct, IComparable
    {
        #region Constructor

        protected Range(T min, T max)
        {
            this.Min = min;
            this.Max = max;
        }

        #endregion

        #region Props

        /// <summary>
        /// Min and Max are fixed at construction here; SciChart's ranges let both be set
        /// afterwards.
        /// </summary>
        public T Min { get; }

        public T Max { get; }

        public virtual bool IsDefined => this.Min.CompareTo(this.Max) <= 0;

        IComparable IRange.Min => this.Min;

        IComparable IRange.Max => this.Max;

        #endregion
    }

    public class DateRange : Range<DateTime>
    {
        public DateRange(DateTime min, DateTime max)
            : base(min, max)
        {
        }
    }

    public class DoubleRange : Range<double>
    {
        public DoubleRange(double min, double max)
            : base(min, max)
        {
        }

        public override bool IsDefined => !double.IsNaN(this.Min) && !double.IsNaN(this.Max) && base.IsDefined;
    }
}
