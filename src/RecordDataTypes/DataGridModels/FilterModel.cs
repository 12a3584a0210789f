/*
 * Describes one filter request: a time window with its own on/off flag, a selection entry per
 * channel, and an alarms flag. IsActive combines the three, so the filter counts as active when
 * the time window is on, any channel is deselected, or the alarm setting has changed. Channel
 * entries start selected, and both selectable models raise change notifications for binding.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels
{
    using System;
    using System.Collections.Generic;

    using Columns;
    using Melvitia.GUICompoment.MVVMCommon;

    public class FilterModel
    {
        #region Props

        public DateTimeFilterModel DateTimeFilter { get; private set; }

        public List<ChannelFilterModel> Channels { get; private set; }

        public AlarmsFilterModel Alarms { get; private set; }

        public bool IsFilteredSomeChannel
        {
            // True once any channel is deselected; an empty channel list gives false.
            get { return this.Channels.Exists(c => !c.IsSelected); }
        }

        public bool IsActive
        {
            // With every channel selected, no alarm change and an inactive time window, this is
            // false; clearing a single IsSelected makes it true.
            get { return this.DateTimeFilter.IsActive || this.IsFilteredSomeChannel || this.Alarms.IsAlarmChanged; }
        }

        #endregion

        #region Constructor

        public FilterModel(DateTimeFilterModel aDateTimeFilter, List<ChannelFilterModel> aChannels, AlarmsFilterModel aAlarms)
        {
            this.DateTimeFilter = aDateTimeFilter;
            this.Channels = aChannels;
            this.Alarms = aAlarms;
        }

        #endregion
    }

    public class DateTimeFilterModel
    {
        #region Props

        public DateTime From { get; private set; }

        public DateTime To { get; private set; }

        /// <summary>
        /// From and To are kept even when the window is inactive, and ApplyFilter uses them as the
        /// result's time bounds either way.
        /// </summary>
        public bool IsActive { get; private set; }

        #endregion

        #region Constructor

        public DateTimeFilterModel(DateTime aFrom, DateTime aTo, bool aIsActive)
        {
            this.From = aFrom;
            this.To = aTo;
            this.IsActive = aIsActive;
        }

        #endregion
    }

    public class ChannelFilterModel : ViewModelBase
    {
        #region Field

        private bool isSelected;

        #endregion

        #region Props

        /// <summary>
        /// ApplyFilter compares this by reference with the prepared header's columns, so it must be
        /// that same instance.
        /// </summary>
        public Channel Channel { get; private set; }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                this.isSelected = value;
                // Notifies on every assignment, even when the value does not change.
                this.OnPropertyChanged("IsSelected");
            }
        }

        #endregion

        #region Constructor

        public ChannelFilterModel(Channel aChannel)
        {
            this.Channel = aChannel;
            // Sets the field directly, so construction raises no change notification.
            this.isSelected = true;
        }

        #endregion
    }

    public class AlarmsFilterModel : ViewModelBase
    {
        #region Field

        private bool isAlarmChanged;

        #endregion

        #region Props

        public bool IsAlarmChanged
        {
            get { return this.isAlarmChanged; }
            set
            {
                this.isAlarmChanged = value;
                this.OnPropertyChanged("IsAlarmChanged");
            }
        }

        #endregion
    }
}
