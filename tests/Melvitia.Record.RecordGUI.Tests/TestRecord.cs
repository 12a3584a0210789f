/*
 * Builds the one record these tests load: a device with two analog channels, a binary door channel
 * and a special channel, sampled at six steps ten minutes apart, with At(step) giving each step's
 * time.
 */
namespace Melvitia.Record.RecordGUI.Tests
{
    using System;

    using Melvitia.RecordCodecs;
    using Melvitia.Utils.ConvertUtils;

    internal static class TestRecord
    {
        public static readonly DateTime Start = new DateTime(2026, 1, 1, 10, 0, 0);

        public static DateTime At(int step)
        {
            // At(0) is Start and At(5), the last sample time, is 50 minutes later.
            return Start.AddMinutes(10 * step);
        }

        /// <summary>
        /// Temperature 20.0, 21.5, 25.0 (alarm), 22.5, 22.0, 21.0; humidity 40..44 and a bad sample last;
        /// door closed at 0, open at 2, closed at 5; an interrupt at 4; one sample dated 1899-12-30.
        /// </summary>
        public static RecordData Create()
        {
            // The record's range covers exactly the six step times.
            var record = new RecordData { MinDateTime = At(0), MaxDateTime = At(5) };
            record.RecordInfo.Description = "Test record";
            record.Devices.Add(new Device { Id = 1, Kind = 100, Description = "Test logger", SerialNumber = 12345 });
            // Temperature has one decimal set and Humidity none; RecordModelTests expects them to
            // read 25.0 and 42.
            record.Channels.Add(new Channel { Id = 1, DeviceId = 1, Type = ChannelType.Analog, Description = "Temperature", QuantityUnit = "°C", QuantityDecs = 1, ExistAlarms = true });
            record.Channels.Add(new Channel { Id = 2, DeviceId = 1, Type = ChannelType.Analog, Description = "Humidity", QuantityUnit = "%RH" });
            record.Channels.Add(new Channel { Id = 3, DeviceId = 1, Type = ChannelType.Binary, Description = "Door", StateHTitle = "Open", StateLTitle = "Closed" });
            record.Channels.Add(new Channel { Id = 4, DeviceId = 1, Type = ChannelType.Special, Description = "Events" });

            float[] temperatures = { 20.0f, 21.5f, 25.0f, 22.5f, 22.0f, 21.0f };
            for (int step = 0; step < temperatures.Length; step++)
            {
                record.Samples.Add(new AnalogSample { ChannelId = 1, DateTime = At(step), Value = temperatures[step], Alarm1 = step == 2 });
                // Humidity is 40 plus the step, good except at step 5, which is marked Founded.
                record.Samples.Add(new AnalogSample { ChannelId = 2, DateTime = At(step), Value = 40 + step, State = step == 5 ? FloatStateEnum.Founded : FloatStateEnum.FS_Good });
            }

            record.Samples.Add(new BinarySample { ChannelId = 3, DateTime = At(0), State = false });
            record.Samples.Add(new BinarySample { ChannelId = 3, DateTime = At(2), State = true });
            record.Samples.Add(new BinarySample { ChannelId = 3, DateTime = At(5), State = false });
            // The interrupt is on the special channel at step 4, with the same time before and
            // after.
            record.Samples.Add(new InterruptSample { ChannelId = 4, DateTime = At(4), DateTimeAfter = At(4), Interrupt = true, Cause = InterruptCause.Analog });
            // Dated outside the range set above; RecordModelTests expects no row for it.
            record.Samples.Add(new AnalogSample { ChannelId = 1, DateTime = new DateTime(1899, 12, 30), Value = -99 });
            return record;
        }
    }
}
