/*
 * Holds one analog channel's statistics row for display. Flags and the good-sample count stay raw,
 * while every numeric statistic becomes a string fixed to the channel's number of decimals, or an
 * empty string when the channel had no good sample.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
    public class AnalogStatisticsChannel
    {
        #region Props

        public string Name { get; private set; }

        public bool ContainsBadSamples { get; private set; }

        public bool IsPeriodChanged { get; private set; }

        public uint GoodSamplesCount { get; private set; }

        public string Minimum { get; private set; }

        public string Maximum { get; private set; }

        public string Average { get; private set; }

        public string MeanKineticTemperature { get; private set; }

        public string StandardDeviation { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// When aNoGoodSample is true, all five value strings are empty whatever numbers are
        /// passed; the flags and count are still kept as given.
        /// </summary>
        public AnalogStatisticsChannel(string aName, int aDecimals, bool aContainsBadSamples, bool aNoGoodSample, bool aIsPeriodChanged,
            uint aGoodSamplesCount, double aMinimum, double aMaximum, double aAverage, double aMeanKineticTemperature, double aStandardDeviation)
        {
            this.Name = aName;
            this.ContainsBadSamples = aContainsBadSamples;
            this.IsPeriodChanged = aIsPeriodChanged;
            this.GoodSamplesCount = aGoodSamplesCount;

            this.Minimum = FormatValue(aMinimum, aDecimals, aNoGoodSample);
            this.Maximum = FormatValue(aMaximum, aDecimals, aNoGoodSample);
            this.Average = FormatValue(aAverage, aDecimals, aNoGoodSample);
            this.MeanKineticTemperature = FormatValue(aMeanKineticTemperature, aDecimals, aNoGoodSample);
            this.StandardDeviation = FormatValue(aStandardDeviation, aDecimals, aNoGoodSample);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the fixed-point format "F" plus the decimal count in the current culture. For
        /// example, 21.456 with 2 decimals gives "21.46" (or "21,46" where comma is the separator),
        /// and with 0 decimals gives "21".
        /// </summary>
        private static string FormatValue(double aValue, int aDecimals, bool aNoGoodSample)
        {
            return aNoGoodSample ? string.Empty : aValue.ToString("F" + aDecimals);
        }

        #endregion
    }
}
