/*
 * Grid cells for analog values. A cell prints its value with the channel's decimal count when the
 * state is good, and prints the state's name otherwise. The average variant adds minimum and
 * maximum values that follow the same rule.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    using Melvitia.Utils.ConvertUtils;

    public class AnalogSample : SampleWithAlarms
    {
        #region Props

        public FloatAndStateCommon Value { get; set; }

        public int Decimals { get; private set; }

        #endregion

        #region Constructor

        public AnalogSample(FloatAndStateCommon aValue, int aDecimals)
        {
            this.Value = aValue;
            this.Decimals = aDecimals;
        }

        #endregion

        #region Methods

        protected string FormatValue(FloatAndStateCommon aValue)
        {
            // The "F" format uses the current culture. With 1 decimal, 6.99 gives "7.0"; any state
            // other than FS_Good prints the enum member name instead of a number.
            return aValue.State == FloatStateEnum.FS_Good ? aValue.Value.ToString("F" + this.Decimals) : aValue.State.ToString();
        }

        public override string ToString()
        {
            // For an average cell this still prints only the average value, not the minimum or
            // maximum.
            return this.FormatValue(this.Value);
        }

        #endregion
    }

    public class AnalogAverageSample : AnalogSample
    {
        #region Props

        public FloatAndStateCommon MinValue { get; private set; }

        public FloatAndStateCommon MaxValue { get; private set; }

        #endregion

        #region Constructor

        public AnalogAverageSample(FloatAndStateCommon aValue, FloatAndStateCommon aMinValue, FloatAndStateCommon aMaxValue, int aDecimals)
            : base(aValue, aDecimals)
        {
            this.MinValue = aMinValue;
            this.MaxValue = aMaxValue;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the same text as ToString and sits beside the minimum and maximum formatters.
        /// </summary>
        public string ValueToString()
        {
            return this.FormatValue(this.Value);
        }

        public string MinValueToString()
        {
            return this.FormatValue(this.MinValue);
        }

        public string MaxValueToString()
        {
            return this.FormatValue(this.MaxValue);
        }

        #endregion
    }
}
