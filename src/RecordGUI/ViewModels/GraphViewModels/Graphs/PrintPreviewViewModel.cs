/*
 * Builds a page-sized, non-interactive copy of the analog and binar chart parts, shows it scaled
 * down as a preview, and then either sends it to a printer or exports it as a PDF. One constructor
 * sets up export mode with a fixed 210 × 297 mm page. The other sets up print mode, fills the
 * printer list and listens to the selected printer's settings, so that orientation, paper and copy
 * changes are written into the queue's print ticket and the preview is resized. Both constructors
 * hide the chart parts' scroll bars and remember their earlier state before the print view is
 * created; closing, printing or exporting restores them. Printing and exporting drop the preview
 * zoom, render the view to a bitmap and hand it to a ReportImages report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Models.GraphModels;
using Melvitia.Record.RecordGUI.Resources;
using Melvitia.Record.RecordGUI.Views.GraphViews.Graphs;
using Melvitia.Reports;
using Melvitia.Reports.Objects;
using Melvitia.Turtle.ControlLibrary;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    public class PrintPreviewViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the printer list, the server and the selected printer; it stays null in export
        /// mode, because the export constructor never sets it.
        /// </summary>
        private PrintPreviewModel previewModel;
        /// <summary>
        /// Data contexts of the two chart parts. Each is null when its part is missing or its
        /// DataContext is not an AllInOneItemViewModel, and scroll-bar hiding and restoring is
        /// skipped for a null one.
        /// </summary>
        private AllInOneItemViewModel analogVM;
        private AllInOneItemViewModel binarVM;
        private RecordModel recordData;

        private ContentControl preview;
        /// <summary>
        /// State the scroll bars had before SetupScrollBarsForPrint hid them;
        /// ResetScrollBarsSetupForPrint writes it back.
        /// </summary>
        private bool analogScrollBarVisibilityBookmark;
        private Visibility binarScrollBarVisibilityBookmark;
        /// <summary>
        /// Decides in SetupRangeInfo which chart parts are attached to the print view and which
        /// x-axis supplies the interval text.
        /// </summary>
        private VisualChartMode chartMode;
        /// <summary>
        /// Chooses where GetPrintPageSize takes the page size from: the printer capabilities in
        /// print mode, fixed millimetre sizes in export mode.
        /// </summary>
        private PrintPreviewMode previewMode;
        private int binarChannelsCount;
        private Visibility previewVisibility;
        private bool exportIsLandscape;

        /// <summary>
        /// Print view that is sized to the page, shown zoomed down as Preview, and rendered to a
        /// bitmap for printing or export.
        /// </summary>
        private GraphAllInOnePrintView chartView;
        private GraphAllInOneAnalogWrap analogChartPart;
        private GraphAllInOneBinarWrap binarChartPart;

        /// <summary>
        /// Surfaces found inside the chart parts by SetupRangeInfo; Print and ExportToPDF call
        /// ExportToBitmapSource on each one that is not null before capturing the page.
        /// </summary>
        private SciChartSurface analogSurface;
        private SciChartSurface binarSurface;

        /// <summary>
        /// Layout transform the print view had before the preview zoom was applied. UpdatePreview
        /// puts it back before each resize, so the zoom never stacks and printing can render
        /// unscaled.
        /// </summary>
        private Transform scaleTransformBkm;

        /// <summary>
        /// Set while UpdateSelectedPrinterProperties copies ticket values into the selected
        /// printer, so PrinterSettingsChanged does not write those same values back into the
        /// ticket.
        /// </summary>
        private bool updateSelectedPrinterFlag;
        /// <summary>
        /// Set while a refreshed queue replaces its entry in the printer list, so any Queue change
        /// raised at that moment is not handled as a new printer selection.
        /// </summary>
        private bool updatePrinterFlag;

        public delegate void PrintPreviewEventDelegate();

        public RelayCommand PrintCommand { get; private set; }

        public RelayCommand CloseCommand { get; private set; }

        public RelayCommand ExportCommand { get; private set; }

        public PrintPreviewModel PreviewModel
        {
            get => this.previewModel;

            set
            {
                if(Object.ReferenceEquals(this.previewModel, value))
                {
                    return;
                }

                this.previewModel = value;
                this.OnPropertyChanged("PreviewModel");
            }
        }

        public ContentControl Preview
        {
            get => this.preview;

            set
            {
                if(Object.ReferenceEquals(this.preview, value))
                {
                    return;
                }

                this.preview = value;
                this.OnPropertyChanged("Preview");
            }
        }

        public GraphAllInOneAnalogWrap AnalogChartPart
        {
            get => this.analogChartPart;

            set
            {
                if(Object.ReferenceEquals(this.analogChartPart, value))
                {
                    return;
                }

                this.analogChartPart = value;
                this.OnPropertyChanged("AnalogChartPart");
            }
        }

        public GraphAllInOneBinarWrap BinarChartPart
        {
            get => this.binarChartPart;

            set
            {
                if(Object.ReferenceEquals(this.binarChartPart, value))
                {
                    return;
                }

                this.binarChartPart = value;
                this.OnPropertyChanged("BinarChartPart");
            }
        }

        public Visibility PreviewVisibility
        {
            get => this.previewVisibility;

            set
            {
                if(this.previewVisibility == value)
                {
                    return;
                }

                this.previewVisibility = value;
                this.OnPropertyChanged("PreviewVisibility");
            }
        }

        public bool ExportIsLandscape
        {
            get => this.exportIsLandscape;

            set
            {
                if(this.exportIsLandscape == value)
                {
                    return;
                }

                this.exportIsLandscape = value;
                this.OnPropertyChanged("ExportIsLandscape");
                // Resizes the print view for the new orientation. The export constructor assigns
                // the field instead of the property because chartView does not exist yet at that
                // point.
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// Called by the print and export commands just before rendering, after the preview has
        /// been made visible.
        /// </summary>
        public PrintPreviewEventDelegate OnPrintPreviewBeforePrint { get; set; }

        /// <summary>
        /// Called after printing, after exporting, and by the close command.
        /// </summary>
        public PrintPreviewEventDelegate OnPrintPreviewClose { get; set; }

        /// <summary>
        /// Refills the printer list from the print server and selects the queue whose full name
        /// equals the server's default queue. That queue is refreshed and its capabilities, paper
        /// sizes, orientation and copy count are loaded. If no queue matches, the selected
        /// printer's queue is left as it was. The print constructor calls this before subscribing
        /// to PropertyChanged, so the Queue assignment here does not reach PrinterSettingsChanged.
        /// </summary>
        public void InitializePrinters()
        {
            this.PreviewModel.Printers.Clear();
            foreach(var queue in this.PreviewModel.Server.GetPrintQueues())
            {
                this.PreviewModel.Printers.Add(queue);
                if(this.PreviewModel.Server.DefaultPrintQueue.FullName == queue.FullName)
                {
                    this.PreviewModel.SelectedPrinter.Queue = queue;
                    this.PreviewModel.SelectedPrinter.Queue.Refresh();
                    this.UpdateSelectedPrinterProperties();
                }
            }
        }

        /// <summary>
        /// Close restores the scroll bars and raises the close callback. Print and Export make the
        /// preview visible, raise the before-print callback, render and output the page, then raise
        /// the close callback; Print and ExportToPDF restore the scroll bars themselves.
        /// </summary>
        private void InitializeCommands()
        {
            this.CloseCommand = new RelayCommand(o =>
            {
                this.ResetScrollBarsSetupForPrint();
                if(this.OnPrintPreviewClose != null)
                {
                    this.OnPrintPreviewClose();
                }
            });

            this.PrintCommand = new RelayCommand(o =>
            {
                this.PreviewVisibility = Visibility.Visible;
                if(this.OnPrintPreviewBeforePrint != null)
                {
                    this.OnPrintPreviewBeforePrint();
                }
                this.Print();
                if(this.OnPrintPreviewClose != null)
                {
                    this.OnPrintPreviewClose();
                }
            });

            this.ExportCommand = new RelayCommand(o =>
            {
                this.PreviewVisibility = Visibility.Visible;
                if(this.OnPrintPreviewBeforePrint != null)
                {
                    this.OnPrintPreviewBeforePrint();
                }
                // The PDF goes into the folder of the record's source file and takes that file's
                // name without its extension; for example, a source file data/rec.bin gives folder
                // data and name rec.
                this.ExportToPDF(Path.GetDirectoryName(this.recordData.SourceFileName), Path.GetFileNameWithoutExtension(this.recordData.SourceFileName));
                if(this.OnPrintPreviewClose != null)
                {
                    this.OnPrintPreviewClose();
                }
            });
        }

        /// <summary>
        /// Sets up export mode with no printer model and landscape as the default. The print view
        /// is built from whichever chart part has an AllInOneItemViewModel, and the analog one is
        /// preferred for the page description. If neither part has one, the constructor throws.
        /// </summary>
        public PrintPreviewViewModel(GraphAllInOneAnalogWrap aAnalogChartPart, GraphAllInOneBinarWrap aBinarChartPart, RecordModel aRecordData, 
                                     VisualChartMode aVisualChartMode, int aBinarChannelsCount)
        {
            this.recordData = aRecordData;

            this.previewMode = PrintPreviewMode.export;
            this.PreviewVisibility = Visibility.Collapsed;

            // Assigned as a field rather than through the property, because the setter calls
            // UpdatePreview, which needs chartView, and chartView is not created yet.
            this.exportIsLandscape = true;

            this.binarChannelsCount = aBinarChannelsCount;

            this.analogChartPart = aAnalogChartPart;
            this.binarChartPart = aBinarChartPart;

            this.analogVM = null;
            if((this.analogChartPart != null) && (this.analogChartPart.DataContext is AllInOneItemViewModel))
            {
                this.analogVM = this.analogChartPart.DataContext as AllInOneItemViewModel;
            }

            this.binarVM = null;
            if((this.binarChartPart != null) && (this.binarChartPart.DataContext is AllInOneItemViewModel))
            {
                this.binarVM = this.binarChartPart.DataContext as AllInOneItemViewModel;
            }

            // Scroll bars are hidden before the print view takes in the chart parts, and their
            // earlier state is bookmarked for the restore on close, print or export.
            this.SetupScrollBarsForPrint();
            this.InitializeCommands();
            this.chartMode = aVisualChartMode;

            if(this.analogVM == null)
            {
                if(this.binarVM != null)
                {
                    // Passes true, the same argument the print constructor uses when the mode is
                    // binar, because the binar part is the only one available here.
                    this.chartView = new GraphAllInOnePrintView(true)
                    {
                        DataContext = this.CreatePrintInfoModel(this.recordData, this.binarVM.GraphSettingsData)
                    };
                }
                else
                {
                    throw new Exception("No view to export.");
                }
            }
            else
            {
                this.chartView = new GraphAllInOnePrintView()
                {
                    DataContext = this.CreatePrintInfoModel(this.recordData, this.analogVM.GraphSettingsData)
                };
            }

            // Attaches the chart parts to the info model and replaces the record interval with the
            // visible x-axis range, then sizes and zooms the view. Setting IsEnabled to false
            // keeps the preview from taking input.
            this.SetupRangeInfo(this.chartView.DataContext as AllInOnePrintInfoModel);
            this.UpdatePreview();
            this.chartView.IsEnabled = false;

            this.Preview = this.chartView;
        }

        /// <summary>
        /// Sets up print mode around a printer model. Printers are loaded before the view exists,
        /// and the PropertyChanged handler is attached only after the view is built, because a
        /// Queue change runs UpdatePreview, which needs chartView.
        /// </summary>
        public PrintPreviewViewModel(PrintPreviewModel aModel, GraphAllInOneAnalogWrap aAnalogChartPart, GraphAllInOneBinarWrap aBinarChartPart,
                                     GraphSettingsModel aSettings, RecordModel aRecordData, VisualChartMode aVisualChartMode, int aBinarChannelsCount)
        {
            this.previewModel = aModel;

            this.previewMode = PrintPreviewMode.print;

            this.updateSelectedPrinterFlag = false;
            this.updatePrinterFlag = false;

            this.recordData = aRecordData;

            this.binarChannelsCount = aBinarChannelsCount;

            this.PreviewVisibility = Visibility.Collapsed;

            this.analogChartPart = aAnalogChartPart;
            this.binarChartPart = aBinarChartPart;

            this.analogVM = null;
            if((this.analogChartPart != null) && (this.analogChartPart.DataContext is AllInOneItemViewModel))
            {
                this.analogVM = this.analogChartPart.DataContext as AllInOneItemViewModel;
            }

            this.binarVM = null;
            if((this.binarChartPart != null) && (this.binarChartPart.DataContext is AllInOneItemViewModel))
            {
                this.binarVM = this.binarChartPart.DataContext as AllInOneItemViewModel;
            }

            this.SetupScrollBarsForPrint();

            this.InitializeCommands();
            this.InitializePrinters();

            this.chartMode = aVisualChartMode;

            // Uses the binar-only layout when the mode is binar; the description comes from the
            // given settings rather than from a chart part's view model.
            this.chartView = new GraphAllInOnePrintView(this.chartMode == VisualChartMode.binar)
            {
                DataContext = this.CreatePrintInfoModel(this.recordData, aSettings)
            };
            this.SetupRangeInfo(this.chartView.DataContext as AllInOnePrintInfoModel);

            // From here on, edits to the queue, orientation, paper size or copy count of the
            // selected printer go through PrinterSettingsChanged.
            this.PreviewModel.SelectedPrinter.PropertyChanged += this.PrinterSettingsChanged;

            this.UpdatePreview();
            this.chartView.IsEnabled = false;

            this.Preview = this.chartView;
        }

        /// <summary>
        /// Fills the page header from the record: the device description and serial number, the
        /// source file name, and the full record interval formatted as dd.MM.yyyy HH:mm:ss. The
        /// description falls back to the localized empty text when the settings are null or their
        /// title is null or empty. SetupRangeInfo may later overwrite the interval with the visible
        /// axis range.
        /// </summary>
        private AllInOnePrintInfoModel CreatePrintInfoModel(RecordModel aRecordData, GraphSettingsModel aSettings)
        {
            var result = new AllInOnePrintInfoModel();
            result.Title = StrLocal.FixRecGUIReportGraphTitle;
            result.DeviceName = aRecordData.PreparedRecordData.Header.Device.Description;
            result.SerialNumber = aRecordData.PreparedRecordData.Header.Device.SerialNumber.ToString();
            result.FileName = aRecordData.SourceFileName;
            result.RecordIntervalInfo = String.Format(StrLocal.FmtRecGUIRecordInterval, aRecordData.RecordData.MinDateTime.ToString("dd.MM.yyyy HH:mm:ss"), aRecordData.RecordData.MaxDateTime.ToString("dd.MM.yyyy HH:mm:ss"));
            if(aSettings == null)
            {
                result.Description = StrLocal.FixRecGUIModelEmptyDesc;
            }
            else
            {
                if((aSettings.Title == null) || (aSettings.Title == String.Empty))
                {
                    result.Description = StrLocal.FixRecGUIModelEmptyDesc;
                }
                else
                {
                    result.Description = aSettings.Title;
                }
            }
            return result;
        }

        /// <summary>
        /// Bookmarks and hides each available part's scroll bar. A missing part leaves its bookmark
        /// at false or Collapsed, and ResetScrollBarsSetupForPrint skips that part as well.
        /// </summary>
        private void SetupScrollBarsForPrint()
        {
            this.analogScrollBarVisibilityBookmark = false;
            if(this.analogVM != null)
            {
                this.analogScrollBarVisibilityBookmark = this.analogVM.GraphSettingsData.GraphAllInOneSettings.AnalogScrollBarVisible;
                this.analogVM.GraphSettingsData.GraphAllInOneSettings.AnalogScrollBarVisible = false;
            }

            this.binarScrollBarVisibilityBookmark = Visibility.Collapsed;
            if(this.binarVM != null)
            {
                this.binarScrollBarVisibilityBookmark = this.binarVM.PrintBinarScrollbarVisibility;
                this.binarVM.PrintBinarScrollbarVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Writes the bookmarked values back; calling it again repeats the same assignment.
        /// </summary>
        private void ResetScrollBarsSetupForPrint()
        {
            if(this.analogVM != null)
            {
                this.analogVM.GraphSettingsData.GraphAllInOneSettings.AnalogScrollBarVisible = this.analogScrollBarVisibilityBookmark;
            }
            if(this.binarVM != null)
            {
                this.binarVM.PrintBinarScrollbarVisibility = this.binarScrollBarVisibilityBookmark;
            }
        }

        /// <summary>
        /// Searches the visual tree depth-first for the first element of type SCS, visiting
        /// children in order and stopping once one is found. A UserControl whose Content is a Grid
        /// is searched through that Grid instead of its own visual children. Returns null for a
        /// null parent or when nothing matches.
        /// </summary>
        public static SCS FindSciChartSurface<SCS>(DependencyObject parent)
            where SCS : DependencyObject
        {
            if(parent == null)
            {
                return null;
            }

            SCS result = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            // Checking the result in the loop condition ends the loop as soon as one sibling's
            // subtree yields a match.
            for(int i = 0; (result == null) && (i < childrenCount); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if(child is UserControl && (child as UserControl).Content is Grid)
                {
                    child = (child as UserControl).Content as Grid;
                }
                if((child as SCS) == null)
                {
                    result = FindSciChartSurface<SCS>(child);
                }
                else
                {
                    result = (SCS)child;
                }
            }

            return result;
        }

        /// <summary>
        /// Maps a Print Schema option name to the PageMediaSizeName member with exactly the same
        /// spelling, case-sensitive; for example, ISOA4 gives PageMediaSizeName.ISOA4. A name with
        /// no such member gives Unknown, which LoadPaperSizeISONames skips.
        /// </summary>
        private PageMediaSizeName GetPageMediaSizeName(string aName)
        {
            var result = PageMediaSizeName.Unknown;
            PageMediaSizeName? res = null;
            foreach(var item in Enum.GetValues(typeof(PageMediaSizeName)).Cast<PageMediaSizeName>())
            {
                if(item.ToString() == aName)
                {
                    res = item;
                }

                if(res != null)
                {
                    break;
                }
            }

            if(res != null)
            {
                result = res.Value;
            }

            return result;
        }

        /// <summary>
        /// Builds the size suffix from two nodes, read as width and height. Print Schema gives
        /// media sizes in micrometres, so dividing by 1000 yields millimetres: 210000 and 297000
        /// give " (210 x 297)". Any conversion failure, including a null node, gives an empty
        /// suffix.
        /// </summary>
        private string CreateSizeInfo(XmlNode widthNode, XmlNode heightNode)
        {
            try
            {
                double width = Convert.ToDouble(widthNode.InnerText) / 1000;
                double height = Convert.ToDouble(heightNode.InnerText) / 1000;

                return String.Format(" ({0} x {1})", width, height);
            }
            catch(Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Rebuilds the selected printer's PaperSizes from its capabilities XML. Each PageMediaSize
        /// option whose name matches a PageMediaSizeName member is added with its display text plus
        /// the size suffix. Options with unknown names, or without a Property/Value display node,
        /// are left out.
        /// </summary>
        private void LoadPaperSizeISONames()
        {
            using(var ms = this.PreviewModel.SelectedPrinter.Queue.GetPrintCapabilitiesAsXml())
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps the loader from fetching any external resource the XML
                // refers to.
                doc.XmlResolver = null;
                doc.Load(ms);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                // The XPath below uses the psf prefix, so this relies on the capabilities root
                // being written with that prefix, since the prefix is registered from
                // DocumentElement.
                nsmgr.AddNamespace(doc.DocumentElement.Prefix, doc.DocumentElement.NamespaceURI);
                XmlNodeList pageMediaSizeList = doc.SelectNodes(@"//psf:Feature[@name='psk:PageMediaSize']/psf:Option", nsmgr);

                this.PreviewModel.SelectedPrinter.PaperSizes.Clear();
                foreach(XmlNode pageMediaSizeNode in pageMediaSizeList)
                {
                    // The first attribute holds the option name, such as psk:ISOA4; the
                    // four-character psk: prefix is cut off before the enum lookup.
                    string paperSizeParameter = pageMediaSizeNode.Attributes[0].Value;
                    if(paperSizeParameter.Contains("psk:"))
                    {
                        paperSizeParameter = paperSizeParameter.Substring(4);
                    }
                    var paperSizeName = this.GetPageMediaSizeName(paperSizeParameter);
                    if(paperSizeName == PageMediaSizeName.Unknown)
                    {
                        continue;
                    }

                    XmlNodeList pageSizeNodes = pageMediaSizeNode.SelectNodes(@"descendant::psf:ScoredProperty", nsmgr);
                    string paperSizeInfo = String.Empty;
                    // A size suffix is added only when the option has exactly two scored
                    // properties, taken as width and then height; otherwise the entry shows the
                    // display name alone.
                    if(pageSizeNodes.Count == 2)
                    {
                        paperSizeInfo = CreateSizeInfo(pageSizeNodes[0], pageSizeNodes[1]);
                    }

                    XmlNode pageMediaSizeNameNode = pageMediaSizeNode.SelectSingleNode(@"descendant::psf:Property/psf:Value", nsmgr);
                    if(pageMediaSizeNameNode != null)
                    {
                        this.PreviewModel.SelectedPrinter.PaperSizes.Add(paperSizeName, pageMediaSizeNameNode.InnerText + paperSizeInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the queue's capabilities and user print ticket into the selected printer model.
        /// It sets the paper size (ISOA4 when the ticket names none), the orientation, and the copy
        /// count (1 when the ticket has none). The paper list is rebuilt before PaperSizeName is
        /// assigned. The flag keeps PrinterSettingsChanged from turning these assignments back into
        /// ticket edits.
        /// </summary>
        private void UpdateSelectedPrinterProperties()
        {
            this.updateSelectedPrinterFlag = true;
            var printer = this.PreviewModel.SelectedPrinter;

            printer.Caps = printer.Queue.GetPrintCapabilities();
            this.LoadPaperSizeISONames();

            if(printer.Queue.UserPrintTicket.PageMediaSize.PageMediaSizeName.HasValue)
            {
                printer.PaperSizeName = printer.Queue.UserPrintTicket.PageMediaSize.PageMediaSizeName.Value;
            }
            else
            {
                printer.PaperSizeName = PageMediaSizeName.ISOA4;
            }

            printer.IsLandscape = printer.Queue.UserPrintTicket.PageOrientation.Value == PageOrientation.Landscape;

            printer.CopyNumber = 1;
            if(printer.Queue.UserPrintTicket.CopyCount.HasValue)
            {
                printer.CopyNumber = this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.CopyCount.Value;
            }
            this.updateSelectedPrinterFlag = false;
        }

        /// <summary>
        /// Returns the page size in WPF units of 1/96 inch. Print mode uses the printer's imageable
        /// area, or fixed sizes swapped by orientation when the capabilities give none. Export mode
        /// converts 210 × 297 mm at 96 units per 25.4 mm: 297 × 96 / 25.4 ≈ 1122.5 and 210 × 96 /
        /// 25.4 ≈ 793.7, with the wide side horizontal when landscape.
        /// </summary>
        private void GetPrintPageSize(ref double aWidth, ref double aHeight)
        {
            if(this.previewMode == PrintPreviewMode.print)
            {
                if(this.previewModel.SelectedPrinter.Caps.PageImageableArea == null)
                {
                    if(this.PreviewModel.SelectedPrinter.IsLandscape)
                    {
                        aWidth = 1090.2387401574802;
                        aHeight = 761.5974803149606;
                    }
                    else
                    {
                        aWidth = 761.5974803149606;
                        aHeight = 1090.2387401574802;
                    }
                }
                else
                {
                    aWidth = this.PreviewModel.SelectedPrinter.Caps.PageImageableArea.ExtentWidth;
                    aHeight = this.PreviewModel.SelectedPrinter.Caps.PageImageableArea.ExtentHeight;
                }
                return;
            }

            if(this.ExportIsLandscape)
            {
                aWidth = 297 * 96 / 25.4;
                aHeight = 210 * 96 / 25.4;
            }
            else
            {
                aWidth = 210 * 96 / 25.4;
                aHeight = 297 * 96 / 25.4;
            }
        }

        /// <summary>
        /// Sizes the print view to the page and, unless printFlag is set, scales it down for the
        /// preview. A landscape export page 1122.5 wide gives 500 / 1122.5 ≈ 0.45; a portrait one
        /// 1122.5 high gives 480 / 1122.5 ≈ 0.43. With printFlag true, the view keeps its full page
        /// size for rendering.
        /// </summary>
        private void UpdatePreview(bool printFlag = false)
        {
            double width = 0;
            double height = 0;
            this.GetPrintPageSize(ref width, ref height);

            double previewZoom = 500 / width;
            if(height > width)
            {
                previewZoom = 480 / height;
            }

            // Drops the preview zoom before resizing by restoring the transform saved on the
            // previous call; on the first call nothing is saved yet, so the view keeps its own
            // transform.
            if(this.scaleTransformBkm != null)
            {
                this.chartView.LayoutTransform = this.scaleTransformBkm;
                this.chartView.UpdateLayout();
            }
            this.chartView.Width = width;
            this.chartView.Height = height;
            this.chartView.UpdateLayout();
            // Saved while unzoomed, so a later call, or printing, can return to it.
            this.scaleTransformBkm = this.chartView.LayoutTransform;

            if(!printFlag)
            {
                this.chartView.LayoutTransform = new ScaleTransform(previewZoom, previewZoom);
            }
        }

        /// <summary>
        /// Renders the print view at the printer ticket's resolution, or 600 by 600 when the ticket
        /// gives none. The pixel size is the view size times the render resolution divided by the
        /// DPI read from a graphics object made on a small bitmap. For example, a 1122.5-unit width
        /// at 600 over 96 gives 7015 pixels.
        /// </summary>
        private System.Drawing.Image CreateImageToPrint()
        {
            double dpi_x = 96.0;
            double dpi_y = 96.0;

            // The 50 × 50 bitmap exists only to read DpiX and DpiY, which replace the 96 defaults.
            using(System.Drawing.Bitmap dpiBitmap = new System.Drawing.Bitmap(50, 50))
            using(Graphics graphics = Graphics.FromImage(dpiBitmap))
            {
                dpi_x = graphics.DpiX;
                dpi_y = graphics.DpiY;
            }

            double renderX = 600.0;
            double renderY = 600.0;

            // The two axes are read separately, so a ticket resolution with only X or only Y set
            // leaves the other one at 600.
            if(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageResolution != null)
            {
                if(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageResolution.X.HasValue)
                {
                    renderX = this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageResolution.X.Value;
                }
            }

            if(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageResolution != null)
            {
                if(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageResolution.Y.HasValue)
                {
                    renderY = this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageResolution.Y.Value;
                }
            }

            // Measure and Arrange at the view's own size lay it out before RenderTargetBitmap
            // captures it.
            System.Windows.Size size = new System.Windows.Size(this.chartView.Width, this.chartView.Height);
            this.chartView.Measure(size);
            this.chartView.Arrange(new System.Windows.Rect(new System.Windows.Point(0, 0), size));

            RenderTargetBitmap bitmap = new RenderTargetBitmap(
                (int)(this.chartView.Width * (renderX / dpi_x)),
                (int)(this.chartView.Height * (renderY / dpi_y)),
                renderX,
                renderY,
                PixelFormats.Default);

            bitmap.Render(this.chartView);
            return GraphImageConverter.ImageWpfToGDI(bitmap);
        }

        /// <summary>
        /// Uses the same layout and capture as printing but at 96 dpi, one pixel per unit. For
        /// example, a landscape export page of 1122.5 × 793.7 gives a 1122 × 793 bitmap after
        /// truncation.
        /// </summary>
        private System.Drawing.Image CreateImageToExport()
        {
            System.Windows.Size size = new System.Windows.Size(this.chartView.Width, this.chartView.Height);
            this.chartView.Measure(size);
            this.chartView.Arrange(new System.Windows.Rect(new System.Windows.Point(0, 0), size));

            RenderTargetBitmap bitmap = new RenderTargetBitmap(
                (int)this.chartView.Width,
                (int)this.chartView.Height,
                96,
                96,
                PixelFormats.Default);

            bitmap.Render(this.chartView);
            return GraphImageConverter.ImageWpfToGDI(bitmap);
        }

        /// <summary>
        /// Keeps the queue's print ticket in step with the selected printer model. A new queue is
        /// refreshed, and its settings and the preview are reloaded. Orientation and paper size
        /// edits are merged into the user ticket, validated and committed. The queue is then
        /// fetched again from the server and swapped into both the list and the selection; that
        /// Queue assignment comes back here and reloads the settings and the preview size.
        /// </summary>
        private void PrinterSettingsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any Queue change raised while updatePrinterFlag is set, during the list swap below,
            // is ignored.
            if(e.PropertyName == "Queue")
            {
                if(!this.updatePrinterFlag)
                {
                    this.PreviewModel.SelectedPrinter.Queue.Refresh();
                    this.UpdateSelectedPrinterProperties();
                    this.UpdatePreview();
                }

                return;
            }

            // Skips changes made by UpdateSelectedPrinterProperties, which only mirror the ticket.
            if(!this.updateSelectedPrinterFlag)
            {
                PrintTicket ticket = new PrintTicket();
                System.Printing.ValidationResult result;

                if(e.PropertyName == "IsLandscape")
                {
                    if(this.PreviewModel.SelectedPrinter.IsLandscape)
                    {
                        ticket.PageOrientation = PageOrientation.Landscape;
                    }
                    else
                    {
                        ticket.PageOrientation = PageOrientation.Portrait;
                    }
                    // MergeAndValidatePrintTicket combines the delta ticket with the current one
                    // and adjusts the result to what the printer supports; the validated ticket,
                    // not the requested one, becomes the user ticket.
                    result = this.PreviewModel.SelectedPrinter.Queue.MergeAndValidatePrintTicket(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket, ticket);
                    this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket = result.ValidatedPrintTicket;
                    this.PreviewModel.SelectedPrinter.Queue.Commit();

                    PrintQueue refreshedQueue = this.PreviewModel.Server.GetPrintQueue(this.PreviewModel.SelectedPrinter.Queue.FullName);
                    refreshedQueue.Refresh();

                    // The swap is wrapped in updatePrinterFlag, so only the final Queue assignment
                    // below reloads the settings and the preview.
                    int ind = this.PreviewModel.Printers.IndexOf(this.PreviewModel.SelectedPrinter.Queue);
                    this.updatePrinterFlag = true;
                    this.PreviewModel.Printers[ind] = refreshedQueue;
                    this.updatePrinterFlag = false;
                    this.PreviewModel.SelectedPrinter.Queue = refreshedQueue;
                }

                if(e.PropertyName == "PaperSizeName")
                {
                    ticket.PageMediaSize = new PageMediaSize(this.PreviewModel.SelectedPrinter.PaperSizeName);
                    result = this.PreviewModel.SelectedPrinter.Queue.MergeAndValidatePrintTicket(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket, ticket);
                    this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket = result.ValidatedPrintTicket;
                    this.PreviewModel.SelectedPrinter.Queue.Commit();

                    PrintQueue refreshedQueue = this.PreviewModel.Server.GetPrintQueue(this.PreviewModel.SelectedPrinter.Queue.FullName);
                    refreshedQueue.Refresh();

                    int index = this.PreviewModel.Printers.IndexOf(this.PreviewModel.SelectedPrinter.Queue);
                    this.updatePrinterFlag = true;
                    this.PreviewModel.Printers[index] = refreshedQueue;
                    this.updatePrinterFlag = false;
                    this.PreviewModel.SelectedPrinter.Queue = refreshedQueue;
                }

                if(e.PropertyName == "CopyNumber")
                {
                    // A copy count change is merged into the user ticket only, with no commit, no
                    // refetch and no preview update; Print reads CopyNumber from the model
                    // directly.
                    ticket.CopyCount = this.PreviewModel.SelectedPrinter.CopyNumber;
                    result = this.PreviewModel.SelectedPrinter.Queue.MergeAndValidatePrintTicket(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket, ticket);
                    this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket = result.ValidatedPrintTicket;
                }
            }
        }

        /// <summary>
        /// Attaches the chart parts that the mode includes (both for all, one for analog or binar)
        /// to the info model and finds each part's chart surface. It then replaces the record
        /// interval text with the visible range of the first x-axis; the analog axis wins, and the
        /// binar axis is used only if no analog axis set the text. A DateTimeAxis is read as a
        /// DateRange and any other axis as a DoubleRange, and both print their bounds with plain
        /// ToString. With no x-axis, the interval from CreatePrintInfoModel stays.
        /// </summary>
        private void SetupRangeInfo(AllInOnePrintInfoModel printInfoModel)
        {
            bool rangeWasSet = false;

            if((this.chartMode == VisualChartMode.all) || (this.chartMode == VisualChartMode.analog))
            {
                printInfoModel.AnalogPart = this.analogChartPart;

                this.analogSurface = PrintPreviewViewModel.FindSciChartSurface<SciChartSurface>(this.analogChartPart.grid);
                var xAxis = this.analogSurface.XAxes.FirstOrDefault();
                if(xAxis != null)
                {
                    if(xAxis is DateTimeAxis)
                    {
                        printInfoModel.RecordIntervalInfo = String.Format(StrLocal.FmtRecGUIRecordInterval, (xAxis.VisibleRange as DateRange).Min.ToString(), (xAxis.VisibleRange as DateRange).Max.ToString());
                    }
                    else
                    {
                        printInfoModel.RecordIntervalInfo = String.Format(StrLocal.FmtRecGUIRecordInterval, (xAxis.VisibleRange as DoubleRange).Min.ToString(), (xAxis.VisibleRange as DoubleRange).Max.ToString());
                    }
                    rangeWasSet = true;
                }
            }

            if((this.chartMode == VisualChartMode.all) || (this.chartMode == VisualChartMode.binar))
            {
                printInfoModel.BinarPart = this.binarChartPart;

                this.binarSurface = PrintPreviewViewModel.FindSciChartSurface<SciChartSurface>(this.binarChartPart.grid);
                if(!rangeWasSet)
                {
                    var xAxis = this.binarSurface.XAxes.FirstOrDefault();
                    if(xAxis != null)
                    {
                        if(xAxis is DateTimeAxis)
                        {
                            printInfoModel.RecordIntervalInfo = String.Format(StrLocal.FmtRecGUIRecordInterval, (xAxis.VisibleRange as DateRange).Min.ToString(), (xAxis.VisibleRange as DateRange).Max.ToString());
                        }
                        else
                        {
                            printInfoModel.RecordIntervalInfo = String.Format(StrLocal.FmtRecGUIRecordInterval, (xAxis.VisibleRange as DoubleRange).Min.ToString(), (xAxis.VisibleRange as DoubleRange).Max.ToString());
                        }
                        rangeWasSet = true;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the preview zoom, renders the view at printer resolution and prints it as a
        /// one-image report on the selected queue with the model's copy count. Afterwards the view
        /// stays unzoomed and the scroll bars are restored.
        /// </summary>
        public void Print()
        {
            this.UpdatePreview(true);

            if(this.analogSurface != null)
            {
                // The returned bitmap is discarded; the call is made on each surface before the
                // page is captured.
                this.analogSurface.ExportToBitmapSource();
            }

            if(this.binarSurface != null)
            {
                this.binarSurface.ExportToBitmapSource();
            }

            System.Drawing.Image img = this.CreateImageToPrint();

            using(ReportImages report = new ReportImages())
            {
                List<ReportImageDataObject> objects = new List<ReportImageDataObject>();
                objects.Add(new ReportImageDataObject(img));

                report.Import(objects);
                report.SetupPrint.Printer = this.PreviewModel.SelectedPrinter.Queue.FullName;
                report.SetupPrint.Copies = this.PreviewModel.SelectedPrinter.CopyNumber;
                // The ticket's media size is in 1/96 inch and the report takes millimetres; for
                // example, 793.7 / 96 × 25.4 = 210.
                report.SetupPages.PaperWidth = (float)(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageMediaSize.Width.Value / 96 * 25.4);
                report.SetupPages.PaperHeight = (float)(this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageMediaSize.Height.Value / 96 * 25.4);
                report.SetupPages.Landscape = this.PreviewModel.SelectedPrinter.Queue.UserPrintTicket.PageOrientation == PageOrientation.Landscape;
                report.Print();
            }
            if(img != null)
            {
                img.Dispose();
            }

            this.ResetScrollBarsSetupForPrint();
        }

        /// <summary>
        /// Works like Print but renders at 96 dpi and writes a PDF through ExportToAdobe into the
        /// given folder under the given name. The paper stays 210 × 297 mm and only the Landscape
        /// flag follows ExportIsLandscape, which matches the page size GetPrintPageSize uses in
        /// export mode.
        /// </summary>
        public void ExportToPDF(string folder, string fileName)
        {
            this.UpdatePreview(true);

            if(this.analogSurface != null)
            {
                this.analogSurface.ExportToBitmapSource();
            }

            if(this.binarSurface != null)
            {
                this.binarSurface.ExportToBitmapSource();
            }

            System.Drawing.Image img = this.CreateImageToExport();

            using(ReportImages report = new ReportImages())
            {
                List<ReportImageDataObject> objects = new List<ReportImageDataObject>();
                objects.Add(new ReportImageDataObject(img));

                report.Import(objects);
                report.SetupPages.PaperWidth = 210;
                report.SetupPages.PaperHeight = 297;
                report.SetupPages.Landscape = this.ExportIsLandscape;
                report.ExportToAdobe(folder, fileName);
            }
            if(img != null)
            {
                img.Dispose();
            }

            this.ResetScrollBarsSetupForPrint();
        }

        /// <summary>
        /// Drops this view model's references to the print view, the chart parts, their view models
        /// and their surfaces; the Preview, AnalogChartPart and BinarChartPart setters notify
        /// bindings of each change.
        /// </summary>
        public void Release()
        {
            this.Preview = null;
            this.AnalogChartPart = null;
            this.BinarChartPart = null;
            this.analogVM = null;
            this.binarVM = null;
            this.analogSurface = null;
            this.binarSurface = null;
        }
    }
}
