/*
 * State for printing graphs and exporting them to PDF. PrintPreviewModel holds the local print
 * server, a list of print queues and the current printer settings. PrinterSettingsModel holds the
 * chosen queue, its capabilities, the offered paper sizes, orientation and copy count.
 * AllInOnePrintInfoModel carries the page header text and the analog and binary chart parts for
 * the all-in-one printout. Only some of these properties notify.
 */
namespace Melvitia.Record.RecordGUI.Models.GraphModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Printing;

    using Melvitia.GUICompoment.MVVMCommon;
    using Views.GraphViews.Graphs;

    public class PrintPreviewModel
    {
        #region Props

        /// <summary>
        /// Each preview model creates its own LocalPrintServer; the printer list starts empty.
        /// </summary>
        public LocalPrintServer Server { get; } = new LocalPrintServer();

        public ObservableCollection<PrintQueue> Printers { get; } = new ObservableCollection<PrintQueue>();

        /// <summary>
        /// The settings object cannot be replaced, so choosing another printer means setting its
        /// Queue.
        /// </summary>
        public PrinterSettingsModel SelectedPrinter { get; } = new PrinterSettingsModel();

        #endregion
    }

    public class PrinterSettingsModel : ViewModelBase
    {
        #region Field

        private PrintQueue queue;
        private PageMediaSizeName paperSizeName;
        private bool isLandscape;
        private int copyNumber;

        #endregion

        #region Props

        public PrintQueue Queue
        {
            get { return this.queue; }
            set
            {
                this.queue = value;
                this.OnPropertyChanged("Queue");
            }
        }

        /// <summary>
        /// Caps raises no change notification of its own. PaperSizes reports changes through
        /// collection events instead.
        /// </summary>
        public PrintCapabilities Caps { get; set; }

        public PaperSizeCollection PaperSizes { get; } = new PaperSizeCollection();

        public PageMediaSizeName PaperSizeName
        {
            get { return this.paperSizeName; }
            set
            {
                this.paperSizeName = value;
                this.OnPropertyChanged("PaperSizeName");
            }
        }

        public bool IsLandscape
        {
            get { return this.isLandscape; }
            set
            {
                this.isLandscape = value;
                this.OnPropertyChanged("IsLandscape");
            }
        }

        public int CopyNumber
        {
            get { return this.copyNumber; }
            set
            {
                this.copyNumber = value;
                this.OnPropertyChanged("CopyNumber");
            }
        }

        #endregion
    }

    /// <summary>
    /// Paper-size keys paired with display names. It is observable, so a bound list follows
    /// additions and clears.
    /// </summary>
    public class PaperSizeCollection : ObservableCollection<KeyValuePair<PageMediaSizeName, string>>
    {
        #region Methods

        /// <summary>
        /// Wraps the key and label into the pair type, for example Add(PageMediaSizeName.ISOA4,
        /// "A4").
        /// </summary>
        public void Add(PageMediaSizeName key, string value)
        {
            this.Add(new KeyValuePair<PageMediaSizeName, string>(key, value));
        }

        #endregion
    }

    public class AllInOnePrintInfoModel : ViewModelBase
    {
        #region Field

        private string recordIntervalInfo;
        private GraphAllInOneAnalogWrap analogPart;
        private GraphAllInOneBinarWrap binarPart;

        #endregion

        #region Props

        /// <summary>
        /// Title, device name, serial number, file name and description do not notify, so they must
        /// be set before binding reads them. Only the interval text and the two chart parts notify.
        /// </summary>
        public string Title { get; set; }

        public string DeviceName { get; set; }

        public string SerialNumber { get; set; }

        public string FileName { get; set; }

        public string RecordIntervalInfo
        {
            get { return this.recordIntervalInfo; }
            set
            {
                this.recordIntervalInfo = value;
                this.OnPropertyChanged("RecordIntervalInfo");
            }
        }

        public string Description { get; set; }

        public GraphAllInOneAnalogWrap AnalogPart
        {
            get { return this.analogPart; }
            set
            {
                this.analogPart = value;
                this.OnPropertyChanged("AnalogPart");
            }
        }

        public GraphAllInOneBinarWrap BinarPart
        {
            get { return this.binarPart; }
            set
            {
                this.binarPart = value;
                this.OnPropertyChanged("BinarPart");
            }
        }

        #endregion
    }
}
