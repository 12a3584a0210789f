/*
 * Builds one chart series for each plain data channel of a loaded record and hands the finished
 * list to the all-in-one and channel-by-channel graph view models. Load walks the header columns,
 * and for each channel FillData reads the record rows in time order. Each sample goes through one
 * of the Process* methods, which append points to that channel's XyDataSeries and keep its alarm
 * range list in step with the plotted line. Per-channel state, namely the last plotted point and
 * whether the previous sample was in alarm, travels between calls through ref parameters. The
 * constructor must create both child view models before calling Load, because Load passes its
 * results to them.
 */
#region Using Directives

using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Models.GraphModels;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs;
using Melvitia.Turtle.ControlLibrary;
using Melvitia.Utils.ConvertUtils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

#endregion //Using Directives

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
    /// <summary>
    /// viewmodel for GraphControl - xaml file
    /// </summary>
    public class RecordDataGraphController : ViewModelBase, IDisposable
    {
        #region Public properties

        /// <summary>
        /// File in datagrid form
        /// </summary>
        public RecordModel RecordData
        {
            get;
            private set;
        }

        /// <summary>
        /// Class for store a change graph appearance
        /// </summary>
        public GraphSettingsModel GraphSettingsData
        {
            get;
            private set;
        }

        /// <summary>
        /// Receives any I/O error message raised by either child graph view model; it may stay
        /// null, and then such messages are dropped.
        /// </summary>
        public DialogOkDelegateParam IOExceptionDelegate;

        private System.Windows.Threading.Dispatcher mainDispatcher;
        public FilterViewModel FilterViewModel { get; protected set; }

        #region graphs

        /// <summary>
        /// Graph one by one, all channels separately (prawy panel)
        /// </summary>
        private ChanByChanViewModel chanByChanVM;
        public ChanByChanViewModel ChanByChanVM
        {
            get { return chanByChanVM; }

            set
            {
                if (chanByChanVM == value)
                    return;

                chanByChanVM = value;
                OnPropertyChanged("ChanByChanVM");
            }
        }

        /// <summary>
        /// One graph
        /// </summary>
        private AllInOneViewModel allInOneVM;
        public AllInOneViewModel AllInOneVM
        {
            get { return allInOneVM; }

            set
            {
                if (allInOneVM == value)
                    return;

                allInOneVM = value;
                OnPropertyChanged("AllInOneVM");
            }
        }

        #endregion //graphs

        /// <summary>
        /// Holds the series built by the latest Load; each Load replaces it with a new collection,
        /// and both child view models get the same instance.
        /// </summary>
        private ObservableCollection<SharedSeriesDataItem> seriesDataContainer;

        /// <summary>
        /// number of channels of binar type
        /// </summary>
        private int binarChannelsCount;
        /// <summary>
        /// Besides being a count, this value sets the Y band of binary samples: while a channel is
        /// being filled, it still holds the number of binary channels loaded before that one.
        /// </summary>
        public int BinarChannelsCount
        {
            get { return binarChannelsCount; }
            set
            {
                if (binarChannelsCount == value) return;

                binarChannelsCount = value;
                OnPropertyChanged("BinarChannelsCount");
            }
        }

        /// <summary>
        /// number of all channels
        /// </summary>
        private int totalChannelsCount;
        public int TotalChannelsCount
        {
            get { return totalChannelsCount; }
            set
            {
                if (totalChannelsCount == value) return;

                totalChannelsCount = value;
                OnPropertyChanged("TotalChannelsCount");
            }
        }

        #endregion //Public properties

        #region Constructor, Destructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="aRecordData">record data (datagrid data)</param>
        public RecordDataGraphController(RecordModel aRecordData, FilterViewModel filterViewModel, Dispatcher aMainDispatcher, string recordNote)
        {
            this.RecordData = aRecordData;
            this.GraphSettingsData = new GraphSettingsModel(RecordData.VisionData)
            {
                Title = recordNote
            };
            this.FilterViewModel = filterViewModel;

            mainDispatcher = aMainDispatcher;

            // Registers the chart library's runtime license before any chart surface is created by
            // the child view models.
            SciChartSurface.SetRuntimeLicenseKey(
@"<LicenseContract>
        <Customer>SCICHART_LICENSE_CUSTOMER</Customer>
        <OrderId>SCICHART_LICENSE_ORDER_ID</OrderId>
        <LicenseCount>1</LicenseCount>
        <IsTrialLicense>false</IsTrialLicense>
        <SupportExpires>03/24/2016 00:00:00</SupportExpires>
        <ProductCode>SC-WPF-PRO</ProductCode>
        <KeyCode>SCICHART_LICENSE_KEY_CODE</KeyCode>
        </LicenseContract>");

            seriesDataContainer = new ObservableCollection<SharedSeriesDataItem>();
            totalChannelsCount = 0;
            binarChannelsCount = 0;

            allInOneVM = new AllInOneViewModel(GraphSettingsData, RecordData, filterViewModel, aMainDispatcher);
            // The lambda reads the IOExceptionDelegate field when an error happens, not when it is
            // built, so a handler assigned after construction still receives messages.
            allInOneVM.IOExceptionDelegate = (object message) =>
                                             {
                                                 if (IOExceptionDelegate != null)
                                                 {
                                                     IOExceptionDelegate(message);
                                                 }
                                             };
            chanByChanVM = new ChanByChanViewModel(GraphSettingsData, RecordData, filterViewModel, aMainDispatcher);
            chanByChanVM.IOExceptionDelegate = (object message) =>
                                                {
                                                    if (IOExceptionDelegate != null)
                                                    {
                                                        IOExceptionDelegate(message);
                                                    }
                                                };

            // Runs last, because Load calls into both child view models and needs them to exist.
            Load();
        }// konstruktor

        #endregion //Constructor, Destructor

        #region Methods

        /// <summary>
        /// Get curve description with unit
        /// </summary>
        /// <param name="aChannel">loading column</param>
        /// <returns>string</returns>
        private string GetChannelDescription(ColumnDataGrid aChannel)
        {
            // The series name is the channel's own text form, taken through its most specific
            // channel type.
            if (aChannel is AnalogChannel)
            {
                return (aChannel as AnalogChannel).ToString();
            }
            else if (aChannel is BinaryChannel)
            {
                return (aChannel as BinaryChannel).ToString();
            }
            else
            {
                return (aChannel as Channel).ToString();
            }
        }

        /// <summary>
        /// Get binar state true/false title
        /// </summary>
        /// <param name="aChannel">loading column</param>
        /// <param name="aState">type of required state (true/false)</param>
        /// <returns>string</returns>
        private string GetBinarStatesDescription(ColumnDataGrid aChannel, BinarStateType aState)
        {
            // Non-binary columns get an empty state title, so only binary series carry true/false
            // labels.
            if (aChannel is BinaryChannel)
            {
                if (aState == BinarStateType.trueState)
                    return (aChannel as BinaryChannel).StateHTitle;
                else
                    return (aChannel as BinaryChannel).StateLTitle;
            }
            return "";
        }

        private double AddSampleToSeriesData(Sample dataSample, DateTime sampleTime, IDataSeries dataSeries, ref LastDataPoint lp)
        {
            // Stays NaN when nothing is plotted, so callers receive NaN for invalid analog values
            // and for sample types other than analog or binary.
            double res = double.NaN;
            XyDataSeries<DateTime, double> d = dataSeries as XyDataSeries<DateTime, double>;
            if (dataSample is AnalogSample)
            {
                FloatStateEnum t = (((AnalogSample)dataSample).Value).State;
                // Only values in the NORMAL_01 state are drawn; every other state becomes a NaN
                // gap in the line.
                if (t == FloatStateEnum.NORMAL_01)
                {
                    d.Append(sampleTime, ((AnalogSample)dataSample).Value.Value);
                    res = (((AnalogSample)dataSample).Value).Value;

                    if (lp == null)
                        lp = new LastDataPoint(sampleTime, ((AnalogSample)dataSample).Value.Value);
                    else
                        lp.Update(sampleTime, ((AnalogSample)dataSample).Value.Value);
                }
                else
                {
                    // Once the series has more than one point, a NaN is added only when the latest
                    // Y is not NaN already, so a run of invalid samples makes one gap instead of
                    // many NaN points.
                    if (d.Count > 1)
                    {
                        if (!d.LatestYValue.Equals(double.NaN))
                            d.Append(sampleTime, double.NaN);
                    }
                    else
                        d.Append(sampleTime, double.NaN);

                    // The last point is moved to NaN as well, so a later alarm point interpolated
                    // from it also comes out NaN instead of bridging the gap.
                    if (lp == null)
                        lp = new LastDataPoint(sampleTime, double.NaN);
                    else
                        lp.Update(sampleTime, double.NaN);
                }
            }
            else if (dataSample is BinarySample)
            {
                // Each binary channel gets its own band of two levels: with two binary channels
                // already loaded, this one plots 4 when false and 5 when true.
                int val = ((BinarySample)dataSample).State ? BinarChannelsCount * 2 + 1 : BinarChannelsCount * 2;
                d.Append(sampleTime, val);
                res = val;

                if (lp == null)
                    lp = new LastDataPoint(sampleTime, val);
                else
                    lp.Update(sampleTime, val);

            }
            return res;
        }

        private void AddAlarmPointsToSeriesData(IDataSeries dataSeries, List<AlarmRange> alarmRanges)
        {
            XyDataSeries<DateTime, double> d = dataSeries as XyDataSeries<DateTime, double>;
            // Ranges before the first one that is not IsUsed are skipped; with no such range the
            // start index equals Count and the loop does nothing.
            AlarmRange notUsedRange = alarmRanges.FirstOrDefault(o => !o.IsUsed);
            for (int i = notUsedRange != null ? alarmRanges.IndexOf(notUsedRange) : alarmRanges.Count;
                i < alarmRanges.Count;
                i++)
            {
                if (!alarmRanges[i].StartPoint.IsUsed && alarmRanges[i].StartPoint.X.HasValue && alarmRanges[i].StartPoint.Y.HasValue)
                {
                    // A point is appended only when its X is not earlier than the series' current
                    // maximum X, so the series stays in ascending X order; earlier points are left
                    // out.
                    if (d.XMax.CompareTo(alarmRanges[i].StartPoint.X.Value) <= 0)
                    {
                        d.Append(alarmRanges[i].StartPoint.X.Value, alarmRanges[i].StartPoint.Y.Value);
                        // WasDrawn records that this alarm boundary now exists as its own point in
                        // the series.
                        alarmRanges[i].StartPoint.WasDrawn = true;
                    }
                }
                if (!alarmRanges[i].EndPoint.IsUsed && alarmRanges[i].EndPoint.X.HasValue && alarmRanges[i].EndPoint.Y.HasValue)
                {
                    if (d.XMax.CompareTo(alarmRanges[i].EndPoint.X.Value) <= 0)
                    {
                        d.Append(alarmRanges[i].EndPoint.X.Value, alarmRanges[i].EndPoint.Y.Value);
                        alarmRanges[i].EndPoint.WasDrawn = true;
                    }
                }
            }
        }

        private double ComputeAlarmPointValue(LastDataPoint lp, Sample s, DateTime dt, DateTime pointTime)
        {
            double val = double.NaN;
            // With a previous point, analog values are linearly interpolated between it and the
            // current sample at pointTime: previous 10 at 0 s, sample 18 at 4 s, pointTime 1 s
            // gives slope 2 and value 12.
            if (lp != null)
            {
                if (s is BinarySample)
                    val = (s as BinarySample).State ? BinarChannelsCount * 2 + 1 : BinarChannelsCount * 2;
                else if (s is AnalogSample)
                {
                    AnalogSample asmp = s as AnalogSample;
                    if (asmp.Value.State == FloatStateEnum.NORMAL_01)
                    {
                        var k = (asmp.Value.Value - lp.Value) / (dt - lp.Time).TotalSeconds;
                        val = lp.Value + k * (pointTime - lp.Time).TotalSeconds;
                    }
                    else val = double.NaN;
                }
            }
            else
            {
                // Without a previous point, such as right after an interruption, only binary
                // samples get a value, since their level does not depend on earlier data.
                if (s is BinarySample)
                    val = (s as BinarySample).State ? BinarChannelsCount * 2 + 1 : BinarChannelsCount * 2;
                else
                    val = double.NaN;
            }
            return val;
        }

        private void PrepareAlarmPointsForAdd(LastDataPoint lp, Sample s, DateTime dt, List<AlarmRange> alarmRanges, DateTime prevSampleDateTime)
        {
            AlarmRange notUsedRange = alarmRanges.FirstOrDefault(o => !o.IsUsed);
            if (notUsedRange == null) return;
            // Work starts at the first range not IsUsed; ranges before it are left untouched.
            int startIndex = alarmRanges.IndexOf(notUsedRange);

            int i = startIndex;
            while (i < alarmRanges.Count)
            {
                if (!alarmRanges[i].StartPoint.IsUsed)
                {
                    if (!alarmRanges[i].StartPoint.X.HasValue)
                    {
                        alarmRanges.RemoveAt(i);
                        // After RemoveAt the next range slides into index i, so the loop repeats
                        // at the same i instead of incrementing, and ranges whose start has no X
                        // are dropped.
                        continue;
                    }
                    if (!alarmRanges[i].StartPoint.Y.HasValue)
                    {
                        // An interrupted sample cannot be interpolated against, so the start Y
                        // becomes NaN; otherwise it is computed at the start time from the last
                        // point and this sample.
                        if (s.Interrupt)
                            alarmRanges[i].StartPoint.Y = double.NaN;
                        else
                            alarmRanges[i].StartPoint.Y = ComputeAlarmPointValue(lp, s, dt, alarmRanges[i].StartPoint.X.Value);
                    }
                }
                if (!alarmRanges[i].EndPoint.IsUsed)
                {
                    // On an interruption an open range is closed at the previous sample's time,
                    // the last moment before the break, with a NaN Y.
                    if (s.Interrupt)
                    {
                        if (!alarmRanges[i].EndPoint.X.HasValue)
                        {
                            alarmRanges[i].EndPoint.X = prevSampleDateTime;
                        }
                        alarmRanges[i].EndPoint.Y = double.NaN;
                    }
                    else
                    {
                        // Without an interruption only ends whose X is already known get a Y;
                        // ranges still open keep a missing end.
                        if (alarmRanges[i].EndPoint.X.HasValue)
                            alarmRanges[i].EndPoint.Y = ComputeAlarmPointValue(lp, s, dt, alarmRanges[i].EndPoint.X.Value);
                    }
                }
                i++;
            }
        }

        private void CreateNewAlarmPoint(List<AlarmRange> alarmRanges, DateTime dt, double val)
        {
            // The new range starts at this sample's time and value, which were just appended to
            // the series, so the start point is marked as drawn and shares its label.
            var ar = new AlarmRange(dt);
            ar.StartPoint.Y = val;
            ar.StartPoint.WasDrawn = true;
            ar.StartPoint.LabelShared = true;
            alarmRanges.Add(ar);
        }

        private void SetEndPoint(List<AlarmRange> alarmRanges, DateTime dt, double val)
        {
            // Closes the most recent range that still has no end time; when every range is closed
            // nothing changes.
            AlarmRange a = alarmRanges.LastOrDefault(o => !o.EndPoint.X.HasValue);
            if (a != null)
            {
                a.EndPoint.X = dt;
                a.EndPoint.Y = val;
                a.EndPoint.WasDrawn = true;
                a.EndPoint.LabelShared = true;
            }
        }

        private void ProcessAnalogSample(SampleWithAlarms sample, IDataSeries dataSeries, List<AlarmRange> alarmRanges,
                                         DateTime dt, ref LastDataPoint lastDataPoint, ref bool lastValueInAlarm, DateTime prevSampleDateTime)
        {
            // Pending alarm boundaries fall between the previous sample and this one, so they are
            // completed and appended before this sample to keep the series in X order.
            if (alarmRanges.FirstOrDefault(o => !o.IsUsed) != null)
            {
                PrepareAlarmPointsForAdd(lastDataPoint, sample, dt, alarmRanges, prevSampleDateTime);
                AddAlarmPointsToSeriesData(dataSeries, alarmRanges);
            }

            var val = AddSampleToSeriesData(sample, dt, dataSeries, ref lastDataPoint);

            // A range opens only on the change from not in alarm to in alarm, and closes only on
            // the change back, with the boundary placed on this sample's time and plotted value.
            if ((sample.Alarm1State) || (sample.Alarm2State))
            {
                if (!lastValueInAlarm)
                {
                    CreateNewAlarmPoint(alarmRanges, dt, val);
                }
            }
            else
            {
                if (lastValueInAlarm)
                {
                    SetEndPoint(alarmRanges, dt, val);
                }
            }

            // Either alarm flag counts as being in alarm; the result is carried to the next sample
            // of this channel.
            lastValueInAlarm = (sample.Alarm1State || sample.Alarm2State);
        }

        private void ProcessAnalogSampleWithInterrupt(SampleWithAlarms sample, IDataSeries dataSeries, List<AlarmRange> alarmRanges,
                                                      DateTime dt, ref LastDataPoint lastDataPoint, ref bool lastValueInAlarm, DateTime prevSampleDateTime)
        {
            // Pending boundaries are completed with interruption rules, then a NaN at this
            // sample's time breaks the line so it is not drawn across the gap.
            PrepareAlarmPointsForAdd(lastDataPoint, sample, dt, alarmRanges, prevSampleDateTime);
            AddAlarmPointsToSeriesData(dataSeries, alarmRanges);
            (dataSeries as XyDataSeries<DateTime, double>).Append(dt, double.NaN);

            double val = double.NaN;
            // An alarm here always opens a new range, even if the previous sample was in alarm,
            // since the interruption has already closed any open, not-yet-used range at the
            // previous sample time.
            if ((sample.Alarm1State) || (sample.Alarm2State))
            {
                val = AddSampleToSeriesData(sample, dt, dataSeries, ref lastDataPoint);
                CreateNewAlarmPoint(alarmRanges, dt, val);
                lastValueInAlarm = true;
            }
            else
            {
                val = AddSampleToSeriesData(sample, dt, dataSeries, ref lastDataPoint);
                if (lastValueInAlarm)
                {
                    SetEndPoint(alarmRanges, dt, val);
                }
                lastValueInAlarm = false;
            }
        }
        private bool ProcessOnlyAlarmSampleWithInterrupt(SampleWithAlarms sample, IDataSeries dataSeries, List<AlarmRange> alarmRanges,
                                                         DateTime dt, ref bool lastValueInAlarm, ref LastDataPoint lp, DateTime prevSampleDateTime)
        {
            // Handles samples that carry only alarm flags: boundaries are completed and a NaN
            // break added as for plotted samples, but no value is appended.
            PrepareAlarmPointsForAdd(lp, sample, dt, alarmRanges, prevSampleDateTime);
            AddAlarmPointsToSeriesData(dataSeries, alarmRanges);
            (dataSeries as XyDataSeries<DateTime, double>).Append(dt, double.NaN);

            return ProcessOnlyAlarmSample(sample, alarmRanges, dt, ref lastValueInAlarm);
        }

        private bool ProcessOnlyAlarmSample(SampleWithAlarms sample, List<AlarmRange> alarmRanges, DateTime dt, ref bool lastValueInAlarm)
        {
            // Returns false when the last range already matches the sample's alarm state, such as
            // an alarm while the last range is still open; otherwise adds or closes a range and
            // returns true.
            int idx = alarmRanges.Count - 1;
            if ((sample.Alarm1State) || (sample.Alarm2State))
            {
                if (alarmRanges.Count > 0)
                    if (!alarmRanges[idx].EndPoint.X.HasValue)
                        return false;
                alarmRanges.Add(new AlarmRange(dt));
                lastValueInAlarm = true;
            }
            else
            {
                // Leaving alarm with no ranges at all changes nothing and still returns true.
                if (alarmRanges.Count > 0)
                {
                    if (alarmRanges[idx].EndPoint.X.HasValue)
                        return false;
                    alarmRanges[idx].EndPoint.X = dt;
                    lastValueInAlarm = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Load data to the graph data source
        /// </summary>
        /// <param name="item">curve item</param>
        /// <param name="recVM">data model</param>
        /// <param name="colIdx">column index in recVM</param>
        private void FillData(SharedSeriesDataItem item, CommonModel recVM, int colIdx)
        {
            // These values carry per-channel state from one row to the next and start fresh for
            // each channel.
            LastDataPoint lastDataPoint = null;
            bool lastValueInAlarm = false;

            // The first row sees DateTime.MinValue as its previous time, and that value is used if
            // an interruption closes an open range on that row.
            DateTime previousDateTime, dt = DateTime.MinValue;

            foreach (object[] rowContent in recVM.Data)
            {
                previousDateTime = dt;
                dt = (rowContent[0] as DateTimeCell).DateTime;
                // Only rows later than the series' current maximum X are processed, so points are
                // appended in time order.
                if (item.Data.XMax.CompareTo(dt) == -1)             //get only new samples
                {
                    if (rowContent.Count() > colIdx)
                    {
                        Sample obj = rowContent[colIdx] as Sample;
                        if (obj != null)
                        {
                            SampleWithAlarms s = null;

                            if (obj is SampleWithAlarms)
                            {
                                s = obj as SampleWithAlarms;
                            }
                            if (s != null)
                            {
                                if ((s is AnalogSample) || (s is BinarySample))
                                {
                                    if (s.Interrupt)
                                    {
                                        // Dropping the last point before processing stops
                                        // interpolation across the interruption.
                                        lastDataPoint = null;
                                        ProcessAnalogSampleWithInterrupt(s, item.Data, item.AlarmProvider.AlarmRanges,
                                                        dt, ref lastDataPoint, ref lastValueInAlarm, previousDateTime);
                                    }
                                    else
                                        ProcessAnalogSample(s, item.Data, item.AlarmProvider.AlarmRanges,
                                                        dt, ref lastDataPoint, ref lastValueInAlarm, previousDateTime);
                                }
                                else
                                {
                                    if (s.Interrupt)
                                    {
                                        lastDataPoint = null;
                                        if (ProcessOnlyAlarmSampleWithInterrupt(s, item.Data, item.AlarmProvider.AlarmRanges, dt, ref lastValueInAlarm, ref lastDataPoint, previousDateTime)) continue;
                                    }
                                    else
                                        ProcessOnlyAlarmSample(s, item.AlarmProvider.AlarmRanges, dt, ref lastValueInAlarm);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load data from the record data
        /// </summary>
        public void Load()
        {
            // Each Load starts from empty series and zero counts, so repeated calls rebuild
            // everything.
            seriesDataContainer = new ObservableCollection<SharedSeriesDataItem>();
            BinarChannelsCount = 0;
            TotalChannelsCount = 0;

            Header header = RecordData.PreparedRecordData.Header;

            //data channels
            for (int i = 0; i < header.CountColumns; i++)
            {
                // Only data channels become series; special channels and non-channel columns are
                // skipped.
                if ((header.Device.Columns[i] is Channel) && !(header.Device.Columns[i] is SpecialChannel))
                {
                    SharedSeriesDataItem channel = new SharedSeriesDataItem();
                    channel.Data = new XyDataSeries<DateTime, double>();

                    channel.Data.SeriesName = GetChannelDescription(header.Device.Columns[i]);
                    channel.IsBinar = header.Device.Columns[i] is BinaryChannel;
                    channel.BinarStateTrueDescription = GetBinarStatesDescription(header.Device.Columns[i], BinarStateType.trueState);
                    channel.BinarStateFalseDescription = GetBinarStatesDescription(header.Device.Columns[i], BinarStateType.falseState);
                    channel.AlarmProvider = new AlarmPaletteProvider(false);

                    // Filling happens before BinarChannelsCount is incremented, so this channel's
                    // binary band uses the count of binary channels before it.
                    FillData(channel, RecordData.PreparedRecordData, i);

                    if (channel.IsBinar)
                        BinarChannelsCount++;

                    TotalChannelsCount++;

                    seriesDataContainer.Add(channel);
                }
            }

            // Both views receive the same series list, so each channel's data and alarm ranges are
            // built once.
            ChanByChanVM.Load(seriesDataContainer);
            AllInOneVM.Load(BinarChannelsCount, TotalChannelsCount, seriesDataContainer);

            // Binary graph height is 80 per binary channel with a minimum of 140: one channel
            // gives 140, three give 240, none gives 0.
            double binarHeight = 80 * BinarChannelsCount;
            if (BinarChannelsCount > 0)
                if (binarHeight < 140)
                { binarHeight = 140; }
            AllInOneVM.BinarViewModel.BinarGraphHeight = binarHeight;
        }

        #endregion //Methods

        public void Dispose()
        {
            RecordData = null;
            // Only the all-in-one view model is disposed; the other references are cleared so they
            // are no longer held.
            if (allInOneVM != null)
            {
                allInOneVM.Dispose();
                allInOneVM = null;
            }
            chanByChanVM = null;
        }
    }
}
