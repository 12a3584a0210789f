/*
 * Holds one binary channel's statistics row: its name, the titles of its high and low states, the
 * time spent true, false and interrupted, and how many times each happened. All values are set
 * once by the constructor.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
    using System;

    public class BinaryStatisticsChannel
    {
        #region Props

        public string Name { get; private set; }

        public string StateHTitle { get; private set; }

        public string StateLTitle { get; private set; }

        public TimeSpan TrueTime { get; private set; }

        public TimeSpan FalseTime { get; private set; }

        public TimeSpan InterruptTime { get; private set; }

        /// <summary>
        /// These counts are ushort, so each holds 0 to 65535; the caller must convert and keep
        /// larger totals in range.
        /// </summary>
        public ushort TrueCount { get; private set; }

        public ushort FalseCount { get; private set; }

        public ushort InterruptCount { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Copies every value as given, with no checks on nulls, negative time spans or consistency
        /// between times and counts.
        /// </summary>
        public BinaryStatisticsChannel(string aName, string aStateHTitle, string aStateLTitle, TimeSpan aTrueTime, TimeSpan aFalseTime,
            TimeSpan aInterruptTime, ushort aTrueCount, ushort aFalseCount, ushort aInterruptCount)
        {
            this.Name = aName;
            this.StateHTitle = aStateHTitle;
            this.StateLTitle = aStateLTitle;
            this.TrueTime = aTrueTime;
            this.FalseTime = aFalseTime;
            this.InterruptTime = aInterruptTime;
            this.TrueCount = aTrueCount;
            this.FalseCount = aFalseCount;
            this.InterruptCount = aInterruptCount;
        }

        #endregion
    }
}
