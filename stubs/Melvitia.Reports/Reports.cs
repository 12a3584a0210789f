// Stand-in for the reports of Melvitia.Reports: values, statistics, charts and images, exported to PDF and XLSX files.
namespace Melvitia.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melvitia.Record.RecordDataTypes.DataGridModels;
    using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
    using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
    using Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels;
    using Objects;
    using Settings;

    public abstract class TableReport : IDisposable
    {
        #region Fields

        protected List<string[]> rows;

        #endregion

        #region Methods

        public void ExportToAdobe(string aFolder, string aName)
        {
            ReportWriter.ToAdobe(aFolder, aName, this.rows, Enumerable.Empty<(string, System.Drawing.Image)>());
        }

        public void ExportToExcel(string aFolder, string aName)
        {
            ReportWriter.ToExcel(aFolder, aName, this.rows);
        }

        public void Dispose()
        {
            this.rows = null;
        }

        #endregion
    }

    public class ReportValues : TableReport
    {
        #region Props

        public AlarmsConfig ConfigAlarms { get; } = new AlarmsConfig();

        public StatesConfig ConfigStates { get; } = new StatesConfig();

        #endregion

        #region Methods

        public void Import(string aTitle, string aDevice, string aSerialNumber, string aFileName, string aRecordDescription,
            DateTime aFrom, DateTime aTo, CommonModel aData)
        {
            List<ColumnDataGrid> columns = aData.Header.Device.Columns;
            this.rows = ReportWriter.Head(aTitle, aDevice, aSerialNumber, aFileName, aRecordDescription, aFrom, aTo);
            this.rows.Add(columns.SelectMany(column => Texts(column, null, true)).ToArray());
            this.rows.AddRange(aData.Data.Select(row => columns.SelectMany((column, i) => Texts(column, i < row.Length ? row[i] : null, false)).ToArray()));
        }

        private static IEnumerable<string> Texts(ColumnDataGrid aColumn, object aCell, bool aHeader)
        {
            AnalogChannel analog = aColumn as AnalogChannel;
            if (aColumn is SpecialChannel)
            {
                return Enumerable.Empty<string>();
            }

            if (analog == null || !analog.IsAverageValue)
            {
                return new[] { aHeader ? aColumn.ToString() : aCell?.ToString() };
            }

            if (aHeader)
            {
                return new[] { " (avg)", " (min)", " (max)" }.Select(suffix => analog.ToStringIgnoreIsAverage() + suffix);
            }

            AnalogAverageSample sample = aCell as AnalogAverageSample;
            return new[] { sample?.ValueToString(), sample?.MinValueToString(), sample?.MaxValueToString() };
        }

        #endregion
    }

    public class ReportStats : TableReport
    {
        #region Methods

        public void Import(string aTitle, string aDevice, string aSerialNumber, string aFileName, string aRecordDescription,
            DateTime aFrom, DateTime aTo, List<AnalogStatisticsChannel> aAnalogChannels, List<BinaryStatisticsChannel> aBinaryChannels)
        {
            this.rows = ReportWriter.Head(aTitle, aDevice, aSerialNumber, aFileName, aRecordDescription, aFrom, aTo);
            this.rows.Add(new[] { "Channel", "Minimum", "Maximum", "Average", "MKT", "Std. deviation", "Good samples", "Bad samples", "Period changed" });
            this.rows.AddRange(aAnalogChannels.Select(c => new[] { c.Name, c.Minimum, c.Maximum, c.Average, c.MeanKineticTemperature,
                c.StandardDeviation, c.GoodSamplesCount.ToString(), c.ContainsBadSamples.ToString(), c.IsPeriodChanged.ToString() }));
            this.rows.Add(new string[0]);
            this.rows.Add(new[] { "Channel", "State H", "State L", "Time H", "Time L", "Interrupt time", "Count H", "Count L", "Interrupts" });
            this.rows.AddRange(aBinaryChannels.Select(c => new[] { c.Name, c.StateHTitle, c.StateLTitle, c.TrueTime.ToString(),
                c.FalseTime.ToString(), c.InterruptTime.ToString(), c.TrueCount.ToString(), c.FalseCount.ToString(), c.InterruptCount.ToString() }));
        }

        #endregion
    }

    public class ReportCharts
    {
        #region Fields

        private List<string[]> rows;

        private List<ReportChartDataObject> charts;

        #endregion

        #region Methods

        public void Import(string aTitle, string aDevice, string aSerialNumber, string aFileName, string aDescription, List<ReportChartDataObject> aCharts)
        {
            this.rows = ReportWriter.Head(aTitle, aDevice, aSerialNumber, aFileName, aDescription);
            this.charts = aCharts;
        }

        public void ExportToAdobe(string aFolder, string aName)
        {
            ReportWriter.ToAdobe(aFolder, aName, this.rows, this.charts.Select(chart => (chart.Name, chart.Image)));
        }

        /// <summary>
        /// Stand-in for the report viewer window: shows nothing.
        /// </summary>
        public void Show()
        {
        }

        #endregion
    }

    public class ReportImages : IDisposable
    {
        #region Fields

        private List<ReportImageDataObject> images;

        #endregion

        #region Props

        public PrintSetup SetupPrint { get; } = new PrintSetup();

        public PagesSetup SetupPages { get; } = new PagesSetup();

        #endregion

        #region Methods

        public void Import(List<ReportImageDataObject> aImages)
        {
            this.images = aImages;
        }

        public void ExportToAdobe(string aFolder, string aName)
        {
            double width = this.SetupPages.PaperWidth * 72 / 25.4;
            double height = this.SetupPages.PaperHeight * 72 / 25.4;
            bool swap = this.SetupPages.Landscape == width < height;

            ReportWriter.ToAdobe(aFolder, aName, new List<string[]>(), this.images.Select(image => ((string)null, image.Image)),
                swap ? height : width, swap ? width : height);
        }

        /// <summary>
        /// Stand-in for printing on SetupPrint.Printer: prints nothing.
        /// </summary>
        public void Print()
        {
        }

        public void Dispose()
        {
            this.images = null;
        }

        #endregion
    }
}
