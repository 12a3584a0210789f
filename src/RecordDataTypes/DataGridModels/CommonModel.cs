/*
 * Holds one grid's data: the header describing the columns, the rows as object arrays, and the
 * time bounds the rows belong to. CountColumns reads the column list of the header's device, so it
 * requires both Header and Header.Device to be set.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels
{
    using System;
    using System.Collections.Generic;

    public class CommonModel
    {
        #region Props

        public Header Header { get; private set; }

        public List<object[]> Data { get; private set; }

        public DateTime MinDateTime { get; private set; }

        public DateTime MaxDateTime { get; private set; }

        public int CountColumns
        {
            get { return this.Header.CountColumns; }
        }

        public int CountRows
        {
            get { return this.Data.Count; }
        }

        #endregion

        #region Constructor

        public CommonModel(Header aHeader, List<object[]> aData, DateTime aMinDateTime, DateTime aMaxDateTime)
        {
            this.Header = aHeader;
            // The row list is stored by reference, not copied, so rows later added to that same
            // list appear in CountRows and Data.
            this.Data = aData;
            this.MinDateTime = aMinDateTime;
            this.MaxDateTime = aMaxDateTime;
        }

        #endregion
    }
}
