/*
 * Grid-side device built from a decoded device. Kind, description and serial number are copied
 * once and fixed. Model name, merged device ids and columns stay open for the record model to
 * fill. Columns starts empty, and its order becomes the grid's column order.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels
{
    using System.Collections.Generic;

    using Columns;

    public class Device
    {
        #region Props

        public ushort Kind { get; private set; }

        public string Description { get; private set; }

        public uint SerialNumber { get; private set; }

        public string ModelName { get; set; }

        public List<int> MergeDevices { get; set; }

        public List<ColumnDataGrid> Columns { get; private set; }

        #endregion

        #region Constructor

        public Device(RecordCodecs.Device aDevice)
        {
            this.Kind = aDevice.Kind;
            this.Description = aDevice.Description;
            this.SerialNumber = aDevice.SerialNumber;
            this.MergeDevices = new List<int>();
            this.Columns = new List<ColumnDataGrid>();
        }

        #endregion
    }
}
