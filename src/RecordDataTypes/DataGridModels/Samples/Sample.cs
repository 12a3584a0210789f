/*
 * Base cell types for the grid. A plain Sample carries only an interrupt flag and prints as empty.
 * SampleWithAlarms adds an alarm-existence flag and two alarm states, and analog and binary cells
 * derive from it. DateTimeCell is the time column's cell, printed in the current culture's default
 * date-time format.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    using System;

    public class Sample
    {
        #region Props

        public bool Interrupt { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion
    }

    public abstract class SampleWithAlarms : Sample
    {
        #region Props

        public bool ExistAlarms { get; set; }

        public bool Alarm1State { get; set; }

        public bool Alarm2State { get; set; }

        #endregion
    }

    public class DateTimeCell
    {
        #region Props

        public DateTime DateTime { get; private set; }

        public bool Interrupt { get; set; }

        #endregion

        #region Constructors

        public DateTimeCell(DateTime aDateTime)
        {
            this.DateTime = aDateTime;
        }

        public DateTimeCell(Type aCellType, DateTime aDateTime)
            : this(aDateTime)
        {
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return this.DateTime.ToString();
        }

        #endregion
    }
}
