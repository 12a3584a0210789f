// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the points of a chart line, kept in the order appended.
namespace Abt.Controls.SciChart.Model.DataSeries
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface IDataSeries
    {
        string SeriesName { get; set; }

        int Count { get; }

        IComparable XMax { get; }

        IComparable LatestYValue { get; }

        IList XValues { get; }

        IList YValues { get; }
    }

    public class XyDataSeries<TX, TY> : IDataSeries
        where TX : struct, IComparable
        where TY : struct, IComparable
    {
        #region Field

        private readonly List<TX> xValues = new List<TX>();
        private readonly List<TY> yValues = new List<TY>();
        private TX xMax;

        #endregion

        #region Props

        public string SeriesName { get; set; }

        public int Count => this.xValues.Count;

        public IComparable XMax => this.xMax;

        public IComparable LatestYValue => this.Count == 0 ? default(TY) : this.yValues[this.Count - 1];

        public IList XValues => this.xValues.AsReadOnly();

        public IList YValues => this.yValues.AsReadOnly();

        #endregion

        #region Methods

        /// <summary>
        /// Append raises no change notification here, whereas a SciChart data series notifies the
        /// surface so that it redraws after data is appended.
        /// </summary>
        public void Append(TX x, TY y)
        {
            if (this.Count == 0 || Comparer<TX>.Default.Compare(x, this.xMax) > 0)
            {
                this.xMax = x;
            }

            this.xValues.Add(x);
            this.yValues.Add(y);
        }

        #endregion
    }
}
