/*
 * A start and end time fixed at construction; both are stored as given, and no order between them
 * is enforced.
 */
namespace Melvitia.Record.RecordDataTypes
{
    using System;

    public class DateTimeRange
    {
        #region Props

        public DateTime From { get; private set; }

        public DateTime To { get; private set; }

        #endregion

        #region Constructor

        public DateTimeRange(DateTime aFrom, DateTime aTo)
        {
            this.From = aFrom;
            this.To = aTo;
        }

        #endregion
    }
}
