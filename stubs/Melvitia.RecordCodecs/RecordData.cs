// Stand-in for Melvitia.RecordCodecs: a record as the host decoded it from the logger's file. Plain data; the host decodes.
namespace Melvitia.RecordCodecs
{
    using System;
    using System.Collections.Generic;

    using Melvitia.Utils.ConvertUtils;

    public enum ChannelType
    {
        Analog,
        Binary,
        Special
    }

    public enum InterruptCause
    {
        Analog,
        Binary
    }

    public class RecordData
    {
        public List<Device> Devices { get; } = new List<Device>();

        public List<Channel> Channels { get; } = new List<Channel>();

        public List<Sample> Samples { get; } = new List<Sample>();

        public DateTime MinDateTime { get; set; }

        public DateTime MaxDateTime { get; set; }

        public RecordInfo RecordInfo { get; } = new RecordInfo();
    }

    public class RecordInfo
    {
        public string Description { get; set; }
    }

    public class Device
    {
        public int Id { get; set; }

        public ushort Kind { get; set; }

        public string Description { get; set; }

        public uint SerialNumber { get; set; }
    }

    public class Channel
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public ChannelType Type { get; set; }

        public int PhysicalNumber { get; set; }

        public string Description { get; set; }

        public bool ExistAlarms { get; set; }

        public string QuantityName { get; set; }

        public string QuantityUnit { get; set; }

        public int QuantityDecs { get; set; }

        public bool IsAverageValue { get; set; }

        public string SignalName { get; set; }

        public string StateHTitle { get; set; }

        public string StateLTitle { get; set; }
    }

    public class Sample
    {
        public int ChannelId { get; set; }

        public DateTime DateTime { get; set; }
    }

    public class AnalogSample : Sample
    {
        public float Value { get; set; }

        public FloatStateEnum State { get; set; }

        public float MinValue { get; set; }

        public float MaxValue { get; set; }

        public bool Alarm1 { get; set; }

        public bool Alarm2 { get; set; }
    }

    public class BinarySample : Sample
    {
        public bool State { get; set; }

        public bool Alarm1 { get; set; }

        public bool Alarm2 { get; set; }
    }

    public class InterruptSample : Sample
    {
        public bool Interrupt { get; set; }

        public DateTime DateTimeAfter { get; set; }

        public InterruptCause Cause { get; set; }
    }
}
