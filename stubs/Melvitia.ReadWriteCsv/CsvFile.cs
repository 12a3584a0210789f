// Stand-in for Melvitia.ReadWriteCsv: a CSV row and a writer of CSV files (RFC 4180, through CsvHelper).
namespace Melvitia.ReadWriteCsv
{
    using System;
    using System.Collections.Generic;

    using CsvHelper;

    public class CsvRow : List<string>
    {
    }

    public class CsvFileWriter : IDisposable
    {
        #region Fields

        private readonly CsvWriter writer;

        #endregion

        #region Constructor

        public CsvFileWriter(string aPath)
        {
            this.writer = CsvWriter.ToFile(aPath, CsvWriterOptions.Default with { WriteByteOrderMark = true, ValidateFieldCount = false });
        }

        #endregion

        #region Methods

        public void WriteRow(CsvRow aRow)
        {
            aRow.ForEach(this.writer.WriteField);
            this.writer.EndRecord();
        }

        public void Dispose()
        {
            this.writer.Dispose();
        }

        #endregion
    }
}
