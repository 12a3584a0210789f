/*
 * Turns decoded record channels and samples into the grid's own column and cell types. Channels
 * are converted first. Each sample is then converted against its grid channel, because the channel
 * decides the cell class, the decimal count and the alarm flag. An unknown channel type gives
 * null. A sample whose kind does not match its channel's kind gives a plain Sample without alarms.
 */
namespace Melvitia.Record.RecordDataTypes
{
    using DataGridModels.Columns;
    using DataGridModels.Samples;
    using Melvitia.Utils.ConvertUtils;

    using Channel = DataGridModels.Columns.Channel;
    using Sample = DataGridModels.Samples.Sample;

    public static class ConvertData
    {
        #region Methods

        /// <summary>
        /// Type-specific fields are copied inside the switch, and the common fields are set
        /// afterwards on whichever subtype was built. A type other than Analog, Binary or Special
        /// returns null before the common fields are reached, so callers must handle null.
        /// </summary>
        public static Channel ConvertRecordChannelToGridChannel(RecordCodecs.Channel aChannel)
        {
            Channel result;
            switch (aChannel.Type)
            {
                case RecordCodecs.ChannelType.Analog:
                    result = new AnalogChannel
                    {
                        QuantityName = aChannel.QuantityName,
                        QuantityUnit = aChannel.QuantityUnit,
                        QuantityDecs = aChannel.QuantityDecs,
                        IsAverageValue = aChannel.IsAverageValue
                    };
                    break;
                case RecordCodecs.ChannelType.Binary:
                    result = new BinaryChannel
                    {
                        SignalName = aChannel.SignalName,
                        StateHTitle = aChannel.StateHTitle,
                        StateLTitle = aChannel.StateLTitle
                    };
                    break;
                case RecordCodecs.ChannelType.Special:
                    result = new SpecialChannel();
                    break;
                default:
                    return null;
            }

            result.Description = aChannel.Description;
            result.PhysicalNumber = aChannel.PhysicalNumber;
            result.ExistAlarms = aChannel.ExistAlarms;
            return result;
        }

        public static Sample ConvertRecordSampleToGridSample(RecordCodecs.Sample aSample, Channel aChannel)
        {
            SampleWithAlarms result;
            // Both the sample and the channel must be analog; an analog sample paired with a
            // binary channel falls through to the plain Sample branch.
            if (aSample is RecordCodecs.AnalogSample && aChannel is AnalogChannel)
            {
                var analog = aSample as RecordCodecs.AnalogSample;
                var channel = aChannel as AnalogChannel;
                var value = new FloatAndStateCommon(analog.Value, analog.State);
                // Averaging channels keep minimum and maximum next to the value, and all three
                // share the sample's single State. With QuantityDecs 1, a good value of 6.99 later
                // prints as "7.0".
                result = channel.IsAverageValue
                    ? new AnalogAverageSample(value, new FloatAndStateCommon(analog.MinValue, analog.State), new FloatAndStateCommon(analog.MaxValue, analog.State), channel.QuantityDecs)
                    : new AnalogSample(value, channel.QuantityDecs);
                result.Alarm1State = analog.Alarm1;
                result.Alarm2State = analog.Alarm2;
            }
            else if (aSample is RecordCodecs.BinarySample && aChannel is BinaryChannel)
            {
                var binary = aSample as RecordCodecs.BinarySample;
                // The binary cell keeps a reference to the grid channel so it can print that
                // channel's state titles.
                result = new BinarySample(binary.State, aChannel as BinaryChannel);
                result.Alarm1State = binary.Alarm1;
                result.Alarm2State = binary.Alarm2;
            }
            else
            {
                // A plain Sample prints as an empty string and has no alarm flags, so special or
                // mismatched samples show as blank cells.
                return new Sample();
            }

            // ExistAlarms is taken from the channel, not from the decoded sample.
            result.ExistAlarms = aChannel.ExistAlarms;
            return result;
        }

        #endregion
    }
}
