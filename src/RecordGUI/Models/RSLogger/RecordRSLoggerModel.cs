/*
 * Builds the data-grid view of an RS logger recording. CalculatedRecordData assembles a header
 * with one date-time column followed by one grid column per channel that converts, then asks
 * CreateDataGridSource for the rows. CreateDataGridSource calls PrepareData to join devices,
 * channels and samples, optionally cut to a date window. It may then narrow the pairs to filtered
 * channels, groups samples by timestamp, and turns each group into an object[] row laid out in
 * header column order. Three pieces of state travel from row to row: the previous row's samples,
 * the last binary value per binary column, and the first-row flag. They decide interrupt marking,
 * alarm-change skipping and carrying binary values into rows that lack a sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melvitia.Record.RecordDataTypes;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.RecordCodecs;
using Melvitia.Utils.ConvertUtils;
using Melvitia.VisionDataModel;
using Channel = Melvitia.Record.RecordDataTypes.DataGridModels.Columns.Channel;
using Device = Melvitia.Record.RecordDataTypes.DataGridModels.Device;
using Sample = Melvitia.Record.RecordDataTypes.DataGridModels.Samples.Sample;
using BinarySample = Melvitia.Record.RecordDataTypes.DataGridModels.Samples.BinarySample;
using AnalogSample = Melvitia.Record.RecordDataTypes.DataGridModels.Samples.AnalogSample;

namespace Melvitia.Record.RecordGUI.Models.RSLogger
{
    public class RecordRSLoggerModel : RecordModel
    {
        /// <summary>
        /// Check plná verze
        /// </summary>
        public override bool IsFullVersion
        {
            // Returns false when the vision data has no RSLoggerData at all, so the licence flag
            // is read only when that object exists.
            get { return VisionData.RSLoggerData != null && VisionData.RSLoggerData.IsFullLicence; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="aRecordData">Struktura záznamu</param>
        /// <param name="aSourceFileName">Název vstupního souboru</param>
        /// <param name="aVisionData">Vzkumna data</param>
        public RecordRSLoggerModel(RecordData aRecordData, string aSourceFileName, VisionDataModel.VisionDataModel aVisionData) : base(aRecordData, aSourceFileName, aVisionData) { }

        /// <summary>
        /// Doplni informace o strukture zaznamu podle typu zarizeni
        /// </summary>
        /// <param name="aRecordData">Struktura zaznamu</param>
        protected override void CompleteDataSample(RecordData aRecordData) { }

        /// <summary>
        /// Převede data do datové struktury pro zobrazování v datagridu.
        /// </summary>
        protected override void CalculatedRecordData()
        {
            Header header = new Header();
            // The header device is built from the last listed device. MergeDevices then collects
            // the ids of every device, so PrepareData pulls samples from all of them, not just the
            // last one.
            header.Device = new Device(RecordData.Devices.LastOrDefault());
            header.Device.ModelName = VisionData.DeviceTypesNames.GetName((ushort)header.Device.Kind);
            header.Device.MergeDevices = RecordData.Devices.Select(s => s.Id).ToList();
            // The date-time column is added first, so index 0 of every row is the DateTimeCell and
            // the channel columns follow in RecordData.Channels order.
            header.Device.Columns.Add(new DateTimeColumn());
            // The counter is incremented before use, so names start at Column1. A channel whose
            // conversion returns null still uses up a number: with three channels where the second
            // fails, the columns are Column1 and Column3.
            uint indexer = 0;
            foreach (RecordCodecs.Channel channel in RecordData.Channels)
            {
                indexer++;
                var channelDataGrid = ConvertData.ConvertRecordChannelToGridChannel(channel);
                if (channelDataGrid != null)
                {
                    // Every grid channel gets the full range of the recording, from its first to
                    // its last sample time.
                    channelDataGrid.AddDateTimeRange(new DateTimeRange(RecordData.MinDateTime, RecordData.MaxDateTime));
                    channelDataGrid.PropertyNameColumn = "Column" + indexer;
                    // MergeChannels links the grid column back to the record channel id;
                    // PrepareData and CreateDataGridSource match samples to columns through it.
                    channelDataGrid.MergeChannels.Add(channel.Id);
                    header.Device.Columns.Add(channelDataGrid);
                }
            }
            // Passing a null filter makes CreateDataGridSource return the unfiltered rows of the
            // whole recording.
            PreparedRecordData = new CommonModel(header, CreateDataGridSource(header, null), RecordData.MinDateTime, RecordData.MaxDateTime);
        }

        /// <summary>
        /// Returns anonymous { ChannelID, Sample } pairs for the samples of channels that belong to
        /// merged devices. The out values seed the row-building state: lastBinarValue starts empty
        /// and isFirstRow true, and only the date-filter branch changes them.
        /// </summary>
        private IEnumerable<object> PrepareData(Header header, FilterModel filterData, out Dictionary<Channel, BinarySample> lastBinarValue, out bool isFirstRow)
        {
            lastBinarValue = new Dictionary<Channel, BinarySample>();
            isFirstRow = true;
            IEnumerable<object> data;
            if (filterData == null || !filterData.DateTimeFilter.IsActive)
            {
                // Devices are restricted to the merged ids, joined to their channels by DeviceId,
                // then joined to samples by ChannelId. ToList materialises the result, so later
                // enumerations do not repeat the join.
                data = (from device in RecordData.Devices.Where(w => header.Device.MergeDevices.Contains(w.Id))
                        join channel in RecordData.Channels on device.Id equals channel.DeviceId
                        select new { DeviceID = device.Id, Channel = channel }).Join(RecordData.Samples, c => c.Channel.Id, d => d.ChannelId, (c, d) => new { ChannelID = c.Channel.Id, Sample = d }).ToList();
            }
            else
            {
                //filtrace v systemu
                var fromDateTime = filterData.DateTimeFilter.From;
                // Both window bounds are inclusive in the Where below: a sample exactly at From or
                // To is kept.
                var toDateTime = filterData.DateTimeFilter.To;
                data = (from device in RecordData.Devices.Where(w => header.Device.MergeDevices.Contains(w.Id))
                        join channel in RecordData.Channels on device.Id equals channel.DeviceId
                        select new { DeviceID = device.Id, Channel = channel }).Join(RecordData.Samples, c => c.Channel.Id, d => d.ChannelId, (c, d) => new { c, d }).Where(c => fromDateTime <= c.d.DateTime && c.d.DateTime <= toDateTime).Select(c => new { ChannelID = c.c.Channel.Id, Sample = c.d }).ToList();
                //fín filtrace v systemu

                #region Začátek záznamu

                if (RecordData.MinDateTime < fromDateTime)
                {
                    // Interrupt samples whose DateTimeAfter falls before the window start. The
                    // query is deferred and is re-evaluated by Count and OrderBy below.
                    var interruptSamples = RecordData.Samples.Where(s => s is InterruptSample && ((s as InterruptSample).DateTimeAfter < fromDateTime)).Select(s => s as InterruptSample);
                    var startRecord = RecordData.MinDateTime;
                    if (interruptSamples.Count() > 0)
                    {
                        // The latest such DateTimeAfter marks the start of the recording segment
                        // still running when the window opens.
                        startRecord = interruptSamples.OrderBy(s => s.DateTimeAfter).LastOrDefault().DateTimeAfter;
                        isFirstRow = RecordData.Samples.Exists(s => !(s is InterruptSample) && s.DateTime == startRecord && s.DateTime > fromDateTime);
                    }
                    else
                    {
                        // With no earlier interrupt, the segment starts at MinDateTime, which lies
                        // before the window, so the first shown row is not treated as the start of
                        // the recording.
                        isFirstRow = false;
                    }
                    // Binary samples from the segment start up to, but not including, the window
                    // start; they supply the state each binary column had when the window opened.
                    var binarySamples = RecordData.Samples.Where(s => s is RecordCodecs.BinarySample && startRecord <= s.DateTime && s.DateTime < fromDateTime).Select(s => s as RecordCodecs.BinarySample);
                    foreach (var channel in header.Device.Columns)
                    {
                        if (channel is BinaryChannel)
                        {
                            var ch = channel as Channel;
                            // The latest such sample per binary column is kept. If a column
                            // changed at 10:00 and 10:05 and the window starts at 10:07, the 10:05
                            // value is carried into window rows that have no sample of their own
                            // for that column.
                            var binarySample = binarySamples.ToList().Where(s => ch.MergeChannels.Contains(s.ChannelId)).OrderBy(s => s.DateTime).LastOrDefault();
                            if (binarySample != null)
                            {
                                var convertData = ConvertData.ConvertRecordSampleToGridSample(binarySample, ch);
                                // The carried copy has Interrupt cleared. Add would throw if the
                                // same column object appeared twice in Columns.
                                lastBinarValue.Add(ch, new BinarySample(convertData as BinarySample, channel as BinaryChannel) { Interrupt = false });
                            }
                        }
                    }

                }

                #endregion

            }
            return data;
        }
        /// <summary>
        /// metoda vraci data do DataGridu
        /// </summary>
        /// <param name="header"></param>
        /// <param name="filterData"></param>
        /// <returns></returns>
        protected override List<object[]> CreateDataGridSource(Header header, FilterModel filterData)
        {
            Dictionary<Channel, BinarySample> lastBinarValue;
            bool isFirstRow;
            // Typed as dynamic so the anonymous ChannelID and Sample members can be read here and
            // in the lambdas below.
            IEnumerable<dynamic> data = PrepareData(header, filterData, out lastBinarValue, out isFirstRow);
            if (filterData != null && filterData.IsFilteredSomeChannel)
            {
                // Only analog columns are present: keep samples of header channels plus interrupt
                // samples whose cause is not Binary.
                if (header.Device.Columns.Exists(ch => ch is AnalogChannel) && !header.Device.Columns.Exists(ch => ch is BinaryChannel))
                {
                    data = data.Where(d => header.Device.Columns.Exists(hCh => hCh is Channel && (hCh as Channel).IsInMergeChannels(d.ChannelID) || (d.Sample is InterruptSample && (d.Sample as InterruptSample).Cause != InterruptCause.Binary)));
                }
                else if (header.Device.Columns.Exists(ch => ch is BinaryChannel) && !header.Device.Columns.Exists(ch => ch is AnalogChannel))
                {
                    // Only binary columns are present: keep header-channel samples plus interrupt
                    // samples caused by Binary.
                    data = data.Where(d => header.Device.Columns.Exists(hCh => hCh is Channel && (hCh as Channel).IsInMergeChannels(d.ChannelID) || (d.Sample is InterruptSample && (d.Sample as InterruptSample).Cause == InterruptCause.Binary)));
                }
                else
                {
                    // Mixed columns or neither kind: keep header-channel samples and every
                    // interrupt sample.
                    data = data.Where(d => header.Device.Columns.Exists(hCh => hCh is Channel && (hCh as Channel).IsInMergeChannels(d.ChannelID) || d.Sample is InterruptSample));
                }
            }
            // Samples are grouped by exact timestamp and sorted ascending; each group becomes at
            // most one grid row.
            var groupedData = (from dat in data
                               group dat by dat.Sample.DateTime into g
                               orderby g.Key
                               select new { T = g.Key, Zbytek = g }).ToList();
            // Both dictionaries are keyed by record channel id. samplesWithInterrupt holds the
            // previous processed row and samplesActual the current one; they are swapped at the
            // start of each row.
            Dictionary<int, RecordCodecs.Sample> samplesWithInterrupt = null;
            Dictionary<int, RecordCodecs.Sample> samplesActual = null;
            List<object[]> dataGridSource = new List<object[]>();
            foreach (var row in groupedData)
            {
                // Groups whose key equals this fixed date are dropped before the swap, so they
                // neither produce a row nor become the previous row.
                if (row.T != new DateTime(1899, 12, 30))
                {
                    samplesWithInterrupt = samplesActual;
                    samplesActual = new Dictionary<int, RecordCodecs.Sample>();
                    bool hasInterruptRow = false;
                    foreach (var col in row.Zbytek)
                    {
                        // When a channel has several samples at the same timestamp, the first one
                        // in the group is kept and later ones are ignored.
                        if (!samplesActual.ContainsKey(col.ChannelID))
                        {
                            samplesActual.Add(col.ChannelID, col.Sample);
                        }
                    }
                    // The row's interrupt flag comes from the first InterruptSample in the group,
                    // or false when the group has none.
                    hasInterruptRow = (row.Zbytek.FirstOrDefault(ch => ch.Sample is InterruptSample) != null ? (row.Zbytek.FirstOrDefault(ch => ch.Sample is InterruptSample).Sample as InterruptSample).Interrupt : false);
                    if (isFirstRow)
                    {
                        // This holds only on the first processed row, which is therefore marked as
                        // an interrupt row. isFirstRow stays true, so the next row is checked as
                        // well.
                        if (samplesWithInterrupt == null && samplesActual != null)
                        {
                            hasInterruptRow = true;
                        }
                        else
                        {
                            // The second row is also marked when it is the first to contain an
                            // analog sample after a row that had none. After that check isFirstRow
                            // is cleared for the rest of the rows.
                            if (samplesWithInterrupt.Values.FirstOrDefault(ch => ch is RecordCodecs.AnalogSample) == null && samplesActual.Values.FirstOrDefault(ch => ch is RecordCodecs.AnalogSample) != null)
                            {
                                hasInterruptRow = true;
                            }
                            isFirstRow = false;
                        }
                    }
                    else if (hasInterruptRow)
                    {

                        //když je binar a sou i Analog za sebou tak se to nastaví také.
                        if (header.Device.Columns.Exists(ch => ch is BinaryChannel))
                        {
                            // The reset happens when there is no previous row or the previous
                            // row's interrupt was not Binary-caused. Every binary column is then
                            // re-keyed to null, so states carried from before the break are not
                            // shown after it.
                            if (samplesWithInterrupt == null || (samplesWithInterrupt.Values.FirstOrDefault(ch => ch is InterruptSample) == null || (samplesWithInterrupt.Values.FirstOrDefault(ch => ch is InterruptSample) as InterruptSample).Cause != InterruptCause.Binary))
                            {
                                lastBinarValue.Clear();
                                foreach (var h in header.Device.Columns)
                                {
                                    if (h is BinaryChannel)
                                    {
                                        lastBinarValue.Add(h as BinaryChannel, null);
                                    }

                                }
                            }
                        }

                    }
                    // With an active filter whose alarm selection changed, non-interrupt rows are
                    // kept only if some channel's Alarm1State or Alarm2State differs from the
                    // previous row. A row with no previous row is kept.
                    if (filterData != null && filterData.IsActive && !hasInterruptRow && filterData.Alarms.IsAlarmChanged)
                    {
                        bool exitChange = false;
                        if (samplesWithInterrupt != null)
                        {
                            int i = -1;
                            foreach (var column in header.Device.Columns)
                            {
                                i++;
                                if (column is Channel)
                                {
                                    var columnChannel = column as Channel;
                                    var item = row.Zbytek.FirstOrDefault(w => columnChannel.MergeChannels.Contains(w.ChannelID));
                                    RecordCodecs.Sample sampleBefore;
                                    // The previous sample is looked up by the column's first
                                    // merged channel id only; sampleBefore stays null when that id
                                    // had no sample in the previous row.
                                    samplesWithInterrupt.TryGetValue(columnChannel.MergeChannels.FirstOrDefault(), out sampleBefore);
                                    if (item != null && sampleBefore != null)
                                    {
                                        Sample sample = ConvertData.ConvertRecordSampleToGridSample((item as dynamic).Sample, column as Channel);
                                        var sampleWithInt = ConvertData.ConvertRecordSampleToGridSample(sampleBefore, column as Channel);
                                        if (sample is SampleWithAlarms && sampleWithInt is SampleWithAlarms)
                                        {
                                            var sampleWithAlarms = sample as SampleWithAlarms;
                                            var sampleWithIntAlarm = sampleWithInt as SampleWithAlarms;
                                            if (sampleWithAlarms.ExistAlarms && sampleWithIntAlarm.ExistAlarms)
                                            {
                                                exitChange |= !(sampleWithAlarms.Alarm1State == sampleWithIntAlarm.Alarm1State && sampleWithAlarms.Alarm2State == sampleWithIntAlarm.Alarm2State);

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            exitChange = true;
                        }
                        // A skipped row has already replaced samplesActual, so the next row is
                        // compared against the skipped row, not against the last row shown.
                        if (!exitChange)
                        { continue; }

                    }
                    // The array is sized by header.CountColumns and filled by position in Columns
                    // order. Columns that are neither DateTimeColumn nor Channel stay null.
                    var dataRow = new object[header.CountColumns];
                    int columnNumber = -1;
                    foreach (var column in header.Device.Columns)
                    {
                        columnNumber++;
                        if (column is DateTimeColumn)
                        {
                            // The timestamp cell carries the same interrupt flag as the channel
                            // cells in its row.
                            var value = new DateTimeCell(row.T) { Interrupt = hasInterruptRow };
                            dataRow[columnNumber] = value;
                        }
                        else
                        {
                            if (column is Channel)
                            {
                                var columnChannel = column as Channel;
                                // Picks the first sample in the group whose channel id belongs to
                                // this column.
                                var item = row.Zbytek.FirstOrDefault(w => columnChannel.MergeChannels.Contains(w.ChannelID));
                                if (item != null)
                                {
                                    Sample sample = ConvertData.ConvertRecordSampleToGridSample((item as dynamic).Sample, column as Channel);
                                    //UPRAVA PRO VELVAC.... možná není nejlepší ale jiný jsem nenašel
                                    if (header.Device.Kind == 533 && columnChannel.PhysicalNumber == 3)
                                    {
                                        // For device kind 533, physical channel 3, an analog value
                                        // in OK state below 10 is replaced with 17 marked Founded.
                                        // For example, 4.2 is shown as 17, while 12 is left
                                        // unchanged.
                                        if (sample is AnalogSample && ((sample as AnalogSample).Value).State == FloatStateEnum.OK
                                            && ((sample as AnalogSample).Value).Value < 10)
                                        {
                                            (sample as AnalogSample).Value = new FloatAndStateCommon(17, FloatStateEnum.Founded);
                                        }
                                    }
                                    //END
                                    sample.Interrupt = hasInterruptRow;
                                    dataRow[columnNumber] = sample;
                                    if (column is BinaryChannel && sample is BinarySample)
                                    {
                                        // The carried copy clears Interrupt, so later rows that
                                        // reuse it do not repeat this row's interrupt mark.
                                        lastBinarValue[column as BinaryChannel] = new BinarySample(sample as BinarySample, column as BinaryChannel) { Interrupt = false };
                                    }
                                }
                                else if (column is BinaryChannel)
                                {
                                    // A binary column with no sample at this timestamp shows the
                                    // last carried value, which is null after an interrupt reset.
                                    // A column with no carried entry gets null as well.
                                    if (lastBinarValue.ContainsKey(column as BinaryChannel))
                                    {
                                        dataRow[columnNumber] = lastBinarValue[column as BinaryChannel];
                                    }
                                    else
                                    {
                                        dataRow[columnNumber] = null;
                                    }

                                }
                            }
                        }
                    }
                    // A row is added only for groups that passed the date check and the
                    // alarm-change filter.
                    dataGridSource.Add(dataRow);
                }
            }
            return dataGridSource;
        }
    }
}
