/*
 * Base for every grid column; ToString returns Description, which becomes the grid header text.
 * The date-time column fixes its description in its constructor.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    public abstract class ColumnDataGrid
    {
        #region Props

        public string Description { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return this.Description;
        }

        #endregion
    }

    public class DateTimeColumn : ColumnDataGrid
    {
        #region Constructor

        public DateTimeColumn()
        {
            this.Description = "Date and time";
        }

        #endregion
    }
}
