/*
 * Defines the grid's channel columns. The abstract base holds the physical number, the alarm flag,
 * the ids of merged channels and the recorded time ranges. Analog columns label themselves from
 * description and unit, binary columns hold the titles their cells print for each state, and
 * special columns add nothing.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    using System.Collections.Generic;

    public abstract class Channel : ColumnDataGrid
    {
        #region Props

        public int PhysicalNumber { get; set; }

        public bool ExistAlarms { get; set; }

        public string PropertyNameColumn { get; set; }

        /// <summary>
        /// Both lists start empty for each instance. Only this class can replace them, but anyone
        /// holding the reference can change their contents.
        /// </summary>
        public List<int> MergeChannels { get; private set; } = new List<int>();

        public List<DateTimeRange> DateTimeRanges { get; private set; } = new List<DateTimeRange>();

        #endregion

        #region Methods

        public void AddDateTimeRange(DateTimeRange aRange)
        {
            this.DateTimeRanges.Add(aRange);
        }

        /// <summary>
        /// Linear search; a duplicated id in the list does not change the result.
        /// </summary>
        public bool IsInMergeChannels(int aChannelId)
        {
            return this.MergeChannels.Contains(aChannelId);
        }

        #endregion
    }

    public class AnalogChannel : Channel
    {
        #region Props

        public string QuantityName { get; set; }

        public string QuantityUnit { get; set; }

        public int QuantityDecs { get; set; }

        public bool IsAverageValue { get; set; }

        #endregion

        #region Methods

        public string ToStringIgnoreIsAverage()
        {
            return string.Format("{0} [{1}]", this.Description, this.QuantityUnit);
        }

        public override string ToString()
        {
            // For description "Temperature" and unit "°C" this gives "Temperature [°C]", or
            // "Temperature [°C] (avg)" when IsAverageValue is set.
            return this.IsAverageValue ? this.ToStringIgnoreIsAverage() + " (avg)" : this.ToStringIgnoreIsAverage();
        }

        #endregion
    }

    public class BinaryChannel : Channel
    {
        #region Props

        public string SignalName { get; set; }

        public string StateHTitle { get; set; }

        public string StateLTitle { get; set; }

        #endregion
    }

    public class SpecialChannel : Channel
    {
    }
}
