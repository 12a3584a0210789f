/*
 * Builds the data-grid model for a recording by turning the record's devices, channels and samples
 * into a header and a list of rows. CalculatedRecordData builds a single header device with a
 * date-time column followed by one column per convertible channel, then stores the result in
 * PreparedRecordData. CreateDataGridSource asks PrepareData for joined samples, optionally limited
 * to a date range. It groups them by timestamp and emits one row per timestamp in ascending order.
 * When the filter's alarm-change option is active, only rows marking an interrupt or an
 * alarm-state change against the previous timestamp are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Melvitia.Record.RecordDataTypes;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.RecordCodecs;
using Melvitia.VisionDataModel;
using Channel = Melvitia.Record.RecordDataTypes.DataGridModels.Columns.Channel;
using Device = Melvitia.Record.RecordDataTypes.DataGridModels.Device;
using Sample = Melvitia.Record.RecordDataTypes.DataGridModels.Samples.Sample;

namespace Melvitia.Record.RecordGUI.Models.Commeter
{
    public class RecordCommeterModel : RecordModel
    {
        public override bool IsFullVersion
        {
            // Reports false when there is no CommeterData; otherwise it follows that data's
            // licence flag.
            get { return VisionData.CommeterData == null ? false : VisionData.CommeterData.IsFullLicence; }
        }

        public RecordCommeterModel(RecordData aRecordData, string aSourceFileName, VisionDataModel.VisionDataModel aVisionData)
            : base(aRecordData, aSourceFileName, aVisionData)
        {
        }

        protected override void CompleteDataSample(RecordData aRecordData)
        {

        }

        protected override void CalculatedRecordData()
        {
            var header = new Header();
            // The header device copies the last recorded device, or a default when there is none.
            // MergeDevices still lists every device id, so PrepareData joins samples from all
            // devices.
            header.Device = new Device(RecordData.Devices.LastOrDefault());
            header.Device.ModelName = VisionData.DeviceTypesNames.GetName((ushort)header.Device.Kind);
            header.Device.MergeDevices = RecordData.Devices.Select(s => s.Id).ToList();
            header.Device.Columns.Add(new DateTimeColumn());
            uint index = 0;

            foreach (var channel in RecordData.Channels)
            {
                // The index is incremented before conversion, so column names follow channel
                // position. For example, with three channels where the second cannot be converted,
                // the columns are Column1 and Column3.
                index++;
                var convertChannel = ConvertData.ConvertRecordChannelToGridChannel(channel);
                if (convertChannel != null)
                {
                    // Every channel column gets the whole record's time span as its range.
                    convertChannel.AddDateTimeRange(new DateTimeRange(RecordData.MinDateTime, RecordData.MaxDateTime));
                    convertChannel.PropertyNameColumn = $"Column{index}";
                    convertChannel.MergeChannels.Add(channel.Id);
                    header.Device.Columns.Add(convertChannel);
                }
            }
            // No filter is passed, so the initial grid holds all samples.
            PreparedRecordData = new CommonModel(header, CreateDataGridSource(header, null), RecordData.MinDateTime, RecordData.MaxDateTime);
        }

        private IEnumerable<dynamic> PrepareData(Header header, FilterModel filterData, out bool isFirstRow)
        {
            isFirstRow = true;
            // Without an active date filter, isFirstRow stays true, so the first emitted row is
            // marked as an interrupt.
            if (filterData == null || !filterData.DateTimeFilter.IsActive)
            {
                return (from device in RecordData.Devices
                        where header.Device.MergeDevices.Contains(device.Id)
                        join channel in RecordData.Channels on device.Id equals channel.DeviceId
                        join sample in RecordData.Samples on channel.Id equals sample.ChannelId
                        select new { ChannelID = channel.Id, Sample = sample }).ToList();
            }
            var from = filterData.DateTimeFilter.From;
            var to = filterData.DateTimeFilter.To;
            // The first row is treated as an interrupt only when the filtered view starts at the
            // record's beginning. With MinDateTime 10:00 this is true for From 09:00 and false for
            // From 11:00.
            isFirstRow = RecordData.MinDateTime >= from;
            // Both date bounds are inclusive.
            return (from device in RecordData.Devices
                    where header.Device.MergeDevices.Contains(device.Id)
                    join channel in RecordData.Channels on device.Id equals channel.DeviceId
                    join sample in RecordData.Samples on channel.Id equals sample.ChannelId
                    where @from <= sample.DateTime && sample.DateTime <= to
                    select new { ChannelID = channel.Id, Sample = sample }).ToList();
        }

        protected override List<object[]> CreateDataGridSource(Header header, FilterModel filterData)
        {
            bool isFirstRow;
            
            // Each group holds the samples of all merged channels recorded at one instant, and
            // groups are ordered by that instant.
            var groupByData = from data in PrepareData(header, filterData, out isFirstRow)
                              group data by data.Sample.DateTime into g
                              orderby g.Key
                              select new { Datum = g.Key, Zbytek = g };

            // oldSamples holds the previous timestamp's samples keyed by channel id; it is
            // compared against the current timestamp when looking for alarm changes.
            Dictionary<int, RecordCodecs.Sample> oldSamples = null;
            Dictionary<int, RecordCodecs.Sample> samples = null;
            List<object[]> rows = new List<object[]>();

            foreach (var datum in groupByData)
            {
                // Groups at this fixed timestamp produce no row and never become oldSamples.
                if (datum.Datum != new DateTime(year: 1899, month: 12, day: 30, hour: 0, minute: 0, second: 0))
                {
                    oldSamples = samples;
                    samples = new Dictionary<int, RecordCodecs.Sample>();
                    foreach (var chanData in datum.Zbytek)
                    {
                        // If a channel has several samples at the same timestamp, only the first
                        // is kept for comparison.
                        if (!samples.ContainsKey(chanData.ChannelID))
                        {
                            samples.Add(chanData.ChannelID,chanData.Sample);
                        }
                    }

                    bool newInterrupt = false;
                    // The first InterruptSample in the group sets the interrupt flag for every
                    // cell of the row.
                    dynamic firstDataChan = datum.Zbytek.FirstOrDefault(ch => ch.Sample as InterruptSample != null);
                    if (firstDataChan != null)
                    {
                        newInterrupt = firstDataChan.Sample.Interrupt;
                    }

                    if (isFirstRow)
                    {
                        newInterrupt = true;
                        isFirstRow = false;
                    }

                    // A row is always written unless the filter is active with its alarm-change
                    // option on and the row is not an interrupt. In that case an alarm change must
                    // be found first.
                    Boolean changeAlarms = (filterData == null || !filterData.IsActive || newInterrupt || !filterData.Alarms.IsAlarmChanged);
                    if (!(changeAlarms))
                    {
                        Boolean addLine = false;

                        // When there is no previous timestamp to compare with, the row is kept.
                        if (oldSamples != null)
                        {
                            var j = -1;

                            foreach (ColumnDataGrid column in header.Device.Columns)
                            {
                                j++;
                                if (column is Channel)
                                {
                                    var chanColumn = column as Channel;
                                    dynamic chan1 = datum.Zbytek.FirstOrDefault(w => chanColumn.MergeChannels.Contains(w.ChannelID));
                                    RecordCodecs.Sample oldSample;
                                    // The previous sample is looked up by the column's first
                                    // merged channel id only. A miss leaves oldSample null, and
                                    // that column cannot trigger a row.
                                    oldSamples.TryGetValue(chanColumn.MergeChannels.FirstOrDefault(), out oldSample);

                                    if (chan1 != null && oldSample != null)
                                    {
                                        Sample newSample = ConvertData.ConvertRecordSampleToGridSample(chan1.Sample, chanColumn);
                                        Sample oldGridSample = ConvertData.ConvertRecordSampleToGridSample(oldSample, chanColumn);
                                        if ((newSample as SampleWithAlarms) != null && (oldGridSample as SampleWithAlarms) != null)
                                        {
                                            SampleWithAlarms newSampleAlarm = newSample as SampleWithAlarms;
                                            SampleWithAlarms oldSampleAlarm = oldGridSample as SampleWithAlarms;
                                            if (newSampleAlarm.ExistAlarms && oldSampleAlarm.ExistAlarms)
                                            {
                                                // A column triggers the row only when both samples
                                                // carry alarms and either alarm state differs. For
                                                // example, Alarm1State going from off to on keeps
                                                // the row.
                                                if ((newSampleAlarm.Alarm1State != oldSampleAlarm.Alarm1State) || (newSampleAlarm.Alarm2State != oldSampleAlarm.Alarm2State))
                                                {
                                                    addLine = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else addLine = true;

                        // The skipped timestamp has already replaced oldSamples, so the next
                        // comparison is made against it rather than against the last emitted row.
                        if (!(addLine)) continue;
                    }

                    // Channel columns with no sample at this timestamp are left null in the row.
                    object[] row = new object[header.CountColumns];
                    
                    var i = -1;
                    foreach (ColumnDataGrid colData in header.Device.Columns)
                    {
                        i++;
                        if (colData is DateTimeColumn)
                        {
                            // The date cell carries the same interrupt flag as the sample cells.
                            var datuncek = new DateTimeCell(typeof(DateTimeCell), datum.Datum);
                            datuncek.Interrupt = newInterrupt;
                            row[i] = datuncek;
                            continue;
                        }
                        if (colData as Channel != null)
                        {
                            var colDataChan = colData as Channel;
                            // A channel column takes the first sample whose channel id is among
                            // its merged channels.
                            var chan2 = datum.Zbytek.FirstOrDefault(w => colDataChan.MergeChannels.Contains(w.ChannelID));
                            if (chan2 != null)
                            {
                                var newSampleValue = ConvertData.ConvertRecordSampleToGridSample(chan2.Sample, colDataChan);
                                newSampleValue.Interrupt = newInterrupt;
                                row[i] = newSampleValue;
                            }
                        }
                    }
                    rows.Add(row);
                }
            }
            // Rows come back in ascending timestamp order, one per kept timestamp.
            return rows;
        }
    }
}
