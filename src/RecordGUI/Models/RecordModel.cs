/*
 * Base model for one opened record. The constructor runs the subclass's sample completion and then
 * its data preparation, and starts with the prepared data as the unfiltered view. ApplyFilter
 * builds a new header and new rows from the prepared columns and the filter. It replaces
 * FilteredRecordData and leaves PreparedRecordData untouched.
 */
namespace Melvitia.Record.RecordGUI.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Melvitia.RecordCodecs;
    using RecordDataTypes.DataGridModels;
    using RecordDataTypes.DataGridModels.Columns;

    using Device = RecordDataTypes.DataGridModels.Device;

    public abstract class RecordModel
    {
        #region Props

        public RecordData RecordData { get; private set; }

        public string SourceFileName { get; private set; }

        public VisionDataModel.VisionDataModel VisionData { get; private set; }

        public CommonModel PreparedRecordData { get; protected set; }

        public CommonModel FilteredRecordData { get; private set; }

        public abstract bool IsFullVersion { get; }

        #endregion

        #region Constructor

        protected RecordModel(RecordData aRecordData, string aSourceFileName, VisionDataModel.VisionDataModel aVisionData)
        {
            this.RecordData = aRecordData;
            this.SourceFileName = aSourceFileName;
            this.VisionData = aVisionData;

            // These overrides run from the base constructor before any subclass constructor body,
            // so they must not rely on state that body sets. CalculatedRecordData must assign
            // PreparedRecordData.
            this.CompleteDataSample(aRecordData);
            this.CalculatedRecordData();
            // The filtered view starts as the very same object as the prepared data.
            this.FilteredRecordData = this.PreparedRecordData;
        }

        #endregion

        #region Methods

        protected abstract void CompleteDataSample(RecordData aRecordData);

        protected abstract void CalculatedRecordData();

        protected abstract List<object[]> CreateDataGridSource(Header header, FilterModel filterData);

        public void ApplyFilter(FilterModel aFilter)
        {
            var preparedDevice = this.PreparedRecordData.Header.Device;
            var header = new Header();
            // The device is rebuilt from the last decoded device, so the record needs at least one
            // device. Model name and merged ids are carried over from the prepared header.
            header.Device = new Device(this.RecordData.Devices.LastOrDefault());
            header.Device.ModelName = preparedDevice.ModelName;
            header.Device.MergeDevices = preparedDevice.MergeDevices;
            // Date-time columns always pass. A channel column passes only when a selected filter
            // entry refers to that exact instance. The prepared order is kept: [time, Temperature,
            // Humidity] with Humidity deselected gives [time, Temperature].
            header.Device.Columns.AddRange(preparedDevice.Columns.Where(
                column => column is DateTimeColumn || aFilter.Channels.Exists(channel => channel.IsSelected && channel.Channel == column)));

            // The time bounds come from the filter's From and To even when its time window is
            // inactive.
            this.FilteredRecordData = new CommonModel(header, this.CreateDataGridSource(header, aFilter), aFilter.DateTimeFilter.From, aFilter.DateTimeFilter.To);
        }

        #endregion
    }
}
