/*
 * Wraps the device whose column list defines the grid; CountColumns requires Device to be set.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels
{
    public class Header
    {
        #region Props

        public Device Device { get; set; }

        public int CountColumns
        {
            get { return this.Device.Columns.Count; }
        }

        #endregion
    }
}
