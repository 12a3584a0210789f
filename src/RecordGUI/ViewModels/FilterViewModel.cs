/*
 * Holds the user's filter choices for a record (a start and end date with time of day, a
 * per-channel selection and an alarm filter) and hands them to whoever set ApplyFilterDel. Every
 * edit to a date, time, channel or alarm setting switches IsEnabledApplyFilter on. ApplyFilter
 * packs the current choices into a FilterModel on a BackgroundWorker. When that worker finishes
 * without error, Apply is switched off again and the code recomputes whether Clear should be
 * enabled, by comparing the record's FilteredRecordData with the unfiltered RecordData range and
 * checking the channel and alarm settings. The constructor reads RecordData.RecordData and
 * PreparedRecordData, so both must already be filled in.
 */
namespace Melvitia.Record.RecordGUI.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Threading;

    using GUICompoment.MVVMCommon;
    using Models;
    using Turtle.ControlLibrary.EventHandlers;
    using RecordDataTypes.DataGridModels;
    using RecordDataTypes.DataGridModels.Columns;
    using RecordDataTypes.DataGridModels.Samples;
    using System.ComponentModel;
    using ViewModels.StatisticsViewModels;

    public class FilterViewModel : ViewModelBase
    {
        #region Field

        /// <summary>
        /// Receives the built FilterModel on the worker thread; when it is null the worker computes
        /// the range and then does nothing with it.
        /// </summary>
        internal ApplyFilterDelegate ApplyFilterDel;

        /// <summary>
        /// Only the date parts of the range are kept here; the time of day lives in startTime and
        /// endTime and is added back in the worker.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;

        private TimeSpan startTime;
        private TimeSpan endTime;

        private bool isFiltering;
        private bool isEnabledClearFilter;
        private bool isEnabledApplyFilter;
        private bool isVisible;
        private bool isAllChannels;

        private ObservableCollection<ChannelFilterModel> channels;

        #endregion

        #region Props

        public RecordModel RecordData { get; private set; }

        public AlarmsFilterModel Alarms { get; private set; }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set
            {
                this.isVisible = value;
                this.OnPropertyChanged("IsVisible");
            }
        }

        public bool IsFiltering
        {
            get { return this.isFiltering; }
            set
            {
                this.isFiltering = value;
                this.OnPropertyChanged("IsFiltering");
            }
        }

        public bool IsEnabledClearFilter
        {
            get { return this.isEnabledClearFilter; }
            set
            {
                this.isEnabledClearFilter = value;
                this.OnPropertyChanged("IsEnabledClearFilter");
            }
        }

        public bool IsEnabledApplyFilter
        {
            get { return this.isEnabledApplyFilter; }
            set
            {
                this.isEnabledApplyFilter = value;
                this.OnPropertyChanged("IsEnabledApplyFilter");
            }
        }

        public bool IsAllChannels
        {
            get { return this.isAllChannels; }
            set
            {
                this.isAllChannels = value;
                this.OnPropertyChanged("IsAllChannels");
            }
        }

        public DateTime StartDate
        {
            get { return this.startDate; }
            set
            {
                this.startDate = value;
                this.OnPropertyChanged("StartDate");
                // Any assignment, even of the same value, marks the filter as needing Apply.
                this.IsEnabledApplyFilter = true;
            }
        }

        public DateTime EndDate
        {
            get { return this.endDate; }

            set
            {
                this.endDate = value;
                this.OnPropertyChanged("EndDate");
                this.IsEnabledApplyFilter = true;
            }
        }

        public TimeSpan StartTime
        {
            get { return this.startTime; }
            set
            {
                this.startTime = value;
                this.OnPropertyChanged("StartTime");
                this.IsEnabledApplyFilter = true;
            }
        }

        public TimeSpan EndTime
        {
            // Reading adds 999 ms so the end bound covers the whole last second, e.g. a stored
            // 23:59:59 reads as 23:59:59.999. The setter stores the value as given, so the offset
            // is never added twice.
            get { return this.endTime.Add(new TimeSpan(0, 0, 0, 0, 999)); }
            set
            {
                this.endTime = value;
                this.OnPropertyChanged("EndTime");
                this.IsEnabledApplyFilter = true;
            }
        }

        /// <summary>
        /// Midnight-based date bounds of the unfiltered record, set once in the constructor.
        /// </summary>
        public DateTime StartRangeDate { get; private set; }

        public DateTime EndRangeDate { get; private set; }

        public ObservableCollection<ChannelFilterModel> Channels
        {
            get { return this.channels; }
            set
            {
                this.channels = value;
                this.OnPropertyChanged("Channels");
            }
        }

        #endregion

        #region Constructor

        public FilterViewModel(RecordModel aRecordData)
        {
            this.RecordData = aRecordData;
            this.Alarms = new AlarmsFilterModel();
            // Alarm edits enable Apply the same way date and channel edits do.
            this.Alarms.PropertyChanged += (sender, e) => { this.IsEnabledApplyFilter = true; };

            this.StartRangeDate = new DateTime(
                this.RecordData.RecordData.MinDateTime.Year,
                this.RecordData.RecordData.MinDateTime.Month,
                this.RecordData.RecordData.MinDateTime.Day);
            this.EndRangeDate = new DateTime(
                this.RecordData.RecordData.MaxDateTime.Year,
                this.RecordData.RecordData.MaxDateTime.Month,
                this.RecordData.RecordData.MaxDateTime.Day);

            // Starts with the full record range. These setters switch Apply on, which is why it is
            // set back to false a few lines below.
            SetMinDateTime();
            SetMaxDateTime();

            this.IsFiltering = false;
            this.IsVisible = true;
            this.IsEnabledApplyFilter = false;

            // Assumed true unless a special channel below turns out unselected.
            this.IsAllChannels = true;
            this.channels = new ObservableCollection<ChannelFilterModel>();
            foreach (var column in this.RecordData.PreparedRecordData.Header.Device.Columns)
            {
                // The timestamp column cannot be filtered; every other column becomes a channel
                // entry.
                if (!(column is DateTimeColumn))
                {
                    var channel = new ChannelFilterModel(column as Channel);
                    // Special channels start selected only when the record is not the full
                    // version, and IsAllChannels takes the state of the last such channel.
                    if (column is SpecialChannel)
                    {
                        channel.IsSelected = !aRecordData.IsFullVersion;
                        this.IsAllChannels = channel.IsSelected;
                    }

                    this.channels.Add(channel);
                    // The handler is attached after the initial selection is set, so that setup
                    // does not enable Apply.
                    channel.PropertyChanged += (sender, e) => { this.IsEnabledApplyFilter = true; };
                }
            }

            // Runs after the channel list is filled, since one deselected channel is enough to
            // enable Clear.
            this.setEnabledClearFilter();

            this.initCommands();
        }

        #endregion
        
        #region Commands
        public RelayCommand ApplyFilterCommand { get; private set; }

        public RelayCommand SetMinDateCommand { get; private set; }

        public RelayCommand SetMaxDateCommand { get; private set; }

        public RelayCommand ClearFilterCommand { get; private set; }

        public RelayCommand HideShowAllChannelsCommand { get; private set; }

        #endregion [Commands]

        #region Methods
        private void initCommands()
        {
            this.ApplyFilterCommand = new RelayCommand(o => this.ApplyFilter());
            this.SetMinDateCommand = new RelayCommand(o => this.SetMinDateTime());
            this.SetMaxDateCommand = new RelayCommand(o => this.SetMaxDateTime());
            this.ClearFilterCommand = new RelayCommand(o => this.ClearFilter()); 
            // Flips IsAllChannels and writes the new value to every channel, so a partly selected
            // list becomes all selected or all cleared in one step.
            this.HideShowAllChannelsCommand = new RelayCommand(o =>
                {
                    this.IsAllChannels = !this.IsAllChannels;
                    foreach (var channel in this.channels)
                    {
                        channel.IsSelected = this.IsAllChannels;
                    }
                });
        }

        /// <summary>
        /// Clear is enabled when the filtered range differs from the full range at either end, when
        /// any channel is deselected, or when the alarm filter was changed. Differences are cast to
        /// whole seconds, so a gap under one second, such as the 999 ms the end bound carries,
        /// counts as no difference.
        /// </summary>
        private void setEnabledClearFilter()
        {

            // if filter model not created then filtered data copy of preparedRecordData
            // there is no any record header
            if (this.RecordData.PreparedRecordData == null)
            {
                this.IsEnabledClearFilter = true;
                return;
            }

            bool isEnableClearFilter =
                ((uint)(this.RecordData.FilteredRecordData.MinDateTime - this.RecordData.RecordData.MinDateTime).TotalSeconds != 0)
                || ((uint)(this.RecordData.FilteredRecordData.MaxDateTime - this.RecordData.RecordData.MaxDateTime).TotalSeconds != 0);

            foreach (var channel in this.channels)
            {
                // Once true it stays true, so a single deselected channel decides the result.
                isEnableClearFilter = isEnableClearFilter || (!channel.IsSelected);
            }

            isEnableClearFilter = isEnableClearFilter || this.Alarms.IsAlarmChanged;

            this.IsEnabledClearFilter = isEnableClearFilter;
        }

        public void ApplyFilter()
        {
            // Raised before the worker starts, so the UI can show that filtering is in progress.
            this.IsFiltering = true;

            var applyFilterWorker = new BackgroundWorker();
            applyFilterWorker.DoWork += this.applyFilterWorker_DoWork;
            applyFilterWorker.RunWorkerCompleted += this.applyFilterWorker_RunWorkerCompleted;

            applyFilterWorker.RunWorkerAsync();
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it when that thread has a
        /// synchronization context, such as the UI thread. If the worker failed or was cancelled,
        /// Apply stays enabled so it can be pressed again.
        /// </summary>
        private void applyFilterWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.setEnabledClearFilter();
            this.IsFiltering = false;
            if (!e.Cancelled && e.Error == null) this.IsEnabledApplyFilter = false;
        }

        private void applyFilterWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The start uses the raw startTime field and the end uses the EndTime property with
            // its 999 ms. Example: with a record maximum of 12:00:00 and an end of 12:00:00.999,
            // the difference is 0.999 s, which truncates to 0, so the end alone does not mark the
            // range as changed.
            var start = this.startDate.Add(this.startTime);
            var end = this.endDate.Add(this.EndTime);
            var isDateTimeChanged = ((uint)(start - this.RecordData.RecordData.MinDateTime).TotalSeconds != 0)
                || ((uint)(end - this.RecordData.RecordData.MaxDateTime).TotalSeconds != 0);

            var dateTimeFilter = new DateTimeFilterModel(start, end, isDateTimeChanged);
            if (this.ApplyFilterDel != null)
            {
                // Passes a new list holding the same channel objects, together with the shared
                // Alarms model.
                this.ApplyFilterDel(new FilterModel(
                    dateTimeFilter,
                    this.channels.ToList<ChannelFilterModel>(), 
                    Alarms));
            }
        }

        /// <summary>
        /// Takes the date and the time of day separately from the record's earliest timestamp;
        /// milliseconds are dropped.
        /// </summary>
        public void SetMinDateTime()
        {
            this.StartDate = new DateTime(
                this.RecordData.RecordData.MinDateTime.Year,
                this.RecordData.RecordData.MinDateTime.Month,
                this.RecordData.RecordData.MinDateTime.Day);
            this.StartTime = new TimeSpan(
                this.RecordData.RecordData.MinDateTime.Hour,
                this.RecordData.RecordData.MinDateTime.Minute,
                this.RecordData.RecordData.MinDateTime.Second);
        }

        public void SetMaxDateTime()
        {
            this.EndDate = new DateTime(
                this.RecordData.RecordData.MaxDateTime.Year,
                this.RecordData.RecordData.MaxDateTime.Month,
                this.RecordData.RecordData.MaxDateTime.Day);
            this.EndTime = new TimeSpan(
                this.RecordData.RecordData.MaxDateTime.Hour,
                this.RecordData.RecordData.MaxDateTime.Minute,
                this.RecordData.RecordData.MaxDateTime.Second);
        }

        /// <summary>
        /// Restores the full range, selects every channel and clears the alarm flag, then applies
        /// at once; Clear's enabled state is recomputed when that worker finishes.
        /// </summary>
        public void ClearFilter()
        {
            this.SetMinDateTime();
            this.SetMaxDateTime();
            
            foreach (var channel in this.channels)
            {
                channel.IsSelected = true;
            }

            this.IsAllChannels = true;

            this.Alarms.IsAlarmChanged = false;

            this.ApplyFilter();
        }

        #endregion [Methods]
    }
}
