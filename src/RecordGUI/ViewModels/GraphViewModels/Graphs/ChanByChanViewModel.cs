/*
 * Builds one graph pane per channel for a channel-by-channel view and turns the rendered panes
 * into a chart report. Load rebuilds GraphItems on the main dispatcher from shared series items,
 * giving each pane a height based on the channel count and whether the channel is binary. It also
 * fills a two-point scroll bar series spanning the record, then sets the shared X range in the
 * graph settings. Print and ExportToPdf both call GetPreparedReport, which reads the live view: it
 * finds the items control by name, takes each visible pane, and captures its chart surface as an
 * image labelled with the channel name from the template. The zoom methods only forward to the
 * shared X-axis settings.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Models.GraphModels;
using Melvitia.Record.RecordGUI.Resources;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs;
using Melvitia.Reports;
using Melvitia.Reports.Objects;
using Melvitia.Turtle.ControlLibrary;
using Melvitia.Turtle.ControlLibrary.Colors.Graph;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using DependencyObject = System.Windows.DependencyObject;
using DataTemplate = System.Windows.DataTemplate;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    public class ChanByChanViewModel : GraphBaseViewModel
    {
        /// <summary>
        /// ExportToPdf calls this with the exception message only, and only when it is not null.
        /// </summary>
        public DialogOkDelegateParam IOExceptionDelegate;

        /// <summary>
        /// Load runs all of its pane-building work through this dispatcher.
        /// </summary>
        private Dispatcher mainDispatcher;

        public GraphSettingsModel GraphSettingsData { get; private set; }

        public RecordModel RecordData { get; private set; }

        public FilterViewModel FilterViewModel { get; protected set; }

        // ------------------------------------------------------------------------------------------------

        public ChanByChanViewModel(GraphSettingsModel aGraphSettingsData, RecordModel aRecordData, FilterViewModel filterViewModel, Dispatcher aMainDispatcher)
        {
            GraphSettingsData = aGraphSettingsData;

            RecordData = aRecordData;
            mainDispatcher = aMainDispatcher;

            FilterViewModel = filterViewModel;

            // A new theme object is registered under the same name every time an instance is
            // created.
            Turtle.ControlLibrary.Colors.Graph.MelvitiaTheme theme = new MelvitiaTheme();
            Abt.Controls.SciChart.ThemeManager.AddTheme("Melvitia", theme);

            // Starts empty so the view has a series to bind to before Load replaces it.
            scrollBarSeriesData = new XyDataSeries<DateTime, double>();
        }

        //=====================================================================
        //=====================================================================
        //Data

        private IDataSeries scrollBarSeriesData;
        public IDataSeries ScrollBarSeriesData
        {
            get { return scrollBarSeriesData; }
            set
            {
                // Compares by reference, so assigning the same series instance raises nothing.
                if (scrollBarSeriesData == value) return;
                scrollBarSeriesData = value;
                OnPropertyChanged("ScrollBarSeriesData");
            }
        }//ScrollBarSeriesData
        public void Load(ObservableCollection<SharedSeriesDataItem> seriesDataContainer)
        {
            // Invoke is synchronous: the caller waits until every pane is built. GraphItems gets a
            // new collection rather than being cleared, so existing bindings see a whole new list.
            mainDispatcher.Invoke(new Action(() =>
            {

                this.GraphItems = new ObservableCollection<GraphItemViewModel>();

                // Replaced through the property so the view is notified. The Append calls below
                // then go through the field, which now points to this same new instance.
                ScrollBarSeriesData = new XyDataSeries<DateTime, double>();

                GraphItemViewModel item = null;
                // A single label provider is shared by every binary pane in this load. Each binary
                // channel adds its own true and false descriptions to it.
                BinarLabelProvider binarLabelProvider = new BinarLabelProvider();
                foreach (SharedSeriesDataItem sharedSeriesDataItem in seriesDataContainer)
                {
                   
                    // Сюда загонять все что касается отрисовки графика
                    var series = new FastLineRenderableSeries()
                    {
                        DataSeries = sharedSeriesDataItem.Data,
                        PaletteProvider = sharedSeriesDataItem.AlarmProvider,
                        IsDigitalLine = sharedSeriesDataItem.IsBinar,
                        SeriesColor = Colors.Blue,
                        YAxisId = "yax",
                    };

                    // Each pane holds exactly one series, and every series uses the Y axis id
                    // "yax" and the alarm palette of its own item.
                    var axisSeriesItem = new ChartSeriesViewModel(sharedSeriesDataItem.Data, series);

                    item = new GraphItemViewModel(GraphSettingsData);
                    item.SeriesViewModels.Add(axisSeriesItem);
                    item.Title = sharedSeriesDataItem.Data.SeriesName;
                    // Binary panes turn off automatic Y ticks and use the shared binary label
                    // provider instead.
                    item.ItemYAxisAutoTicks = !sharedSeriesDataItem.IsBinar;

                    if (sharedSeriesDataItem.IsBinar)
                    {
                        binarLabelProvider.AddBinarStates(sharedSeriesDataItem.BinarStateTrueDescription, sharedSeriesDataItem.BinarStateFalseDescription);
                        item.ItemYAxisLabelProvider = binarLabelProvider;
                        item.ItemHeightMin = 40;
                        // Binary pane heights: 1 channel gives 300; 2 to 6 channels give 500 /
                        // count using integer division (for example, 6 gives 83); 7 or more give
                        // 60. Binary panes also lower the minimum height to 40.
                        if (seriesDataContainer.Count == 1)
                        {
                            item.ItemHeight = 300;
                        }
                        else if (seriesDataContainer.Count < 7)
                        {
                            item.ItemHeight = 500 / seriesDataContainer.Count;
                        }
                        else
                        {
                            item.ItemHeight = 60;
                        }
                    }
                    else
                    {
                        // Analog pane heights: 1 channel gives 400; 2 to 6 channels give 600 /
                        // count (for example, 4 gives 150); 7 or more give 90. The minimum height
                        // stays at the pane default of 70.
                        if (seriesDataContainer.Count == 1)
                        {
                            item.ItemHeight = 400;
                        }
                        else if (seriesDataContainer.Count < 7)
                        {
                            item.ItemHeight = 600 / seriesDataContainer.Count;
                        }
                        else
                        {
                            item.ItemHeight = 90;
                        }
                    }

                    GraphItems.Add(item);
                }//foreach

                // The scroll bar series gets two points at y = 0, one at each end of the record's
                // time span, only when Min is not after Max.
                if (RecordData.PreparedRecordData.MinDateTime <= RecordData.PreparedRecordData.MaxDateTime)
                {
                    (scrollBarSeriesData as XyDataSeries<DateTime, double>).Append(RecordData.PreparedRecordData.MinDateTime, 0);
                    (scrollBarSeriesData as XyDataSeries<DateTime, double>).Append(RecordData.PreparedRecordData.MaxDateTime, 0);
                }                
            }));

            // Runs on the calling thread after the dispatcher work finishes, and runs even when
            // Min is after Max.
            GraphSettingsData.GraphChanByChanSetting.AxesXSettings.InitializeSharedXRange(RecordData.PreparedRecordData.MinDateTime, RecordData.PreparedRecordData.MaxDateTime);
        }//Load    
        //====================================================================================================
        public void Print(UserControl chanByChanView)
        {
            // A null result means the items control was not found, and then nothing is shown.
            ReportCharts reportManager = GetPreparedReport(chanByChanView); 

            if (reportManager != null)
            {
                reportManager.Show();
            }
        }//Print
        //====================================================================================================
        public void ExportToPdf(UserControl chanByChanView)
        {
            ReportCharts reportManager = GetPreparedReport(chanByChanView); 

            if (reportManager != null)
            {
                try
                {
                    // The PDF is named after the source record file, in that file's folder.
                    reportManager.ExportToAdobe(Path.GetDirectoryName(RecordData.SourceFileName), Path.GetFileNameWithoutExtension(RecordData.SourceFileName));
                }
                catch (IOException ioException)
                {
                    if (IOExceptionDelegate != null) IOExceptionDelegate(ioException.Message);
                }
            }
        }//ExportToPdf
        //====================================================================================================
        /// <summary>
        /// Создает отчетный отчет ReportCharts и заполняет его представлениями graphPanel каждого Item
        /// </summary>
        private ReportCharts GetPreparedReport(UserControl chanByChanView)
        {
            // Looks up the named items control in the view's name scope. If it is missing or is
            // not an ItemsControl, the method returns null.
            object itemsHolderObj = chanByChanView.FindName("ChanByChanItems");
            ItemsControl itemsControl = null;

            if (itemsHolderObj != null && itemsHolderObj is ItemsControl)
            {
                itemsControl = ((ItemsControl)itemsHolderObj);
            }
            else
            {
                return null;
            }

            ReportCharts reportManager = new ReportCharts();

            List<ReportChartDataObject> viewsData = new List<ReportChartDataObject>();

            foreach (var item in itemsControl.Items)
            {

                // Skips panes the user has hidden, and skips any item that is not a
                // GraphItemViewModel.
                if (item is GraphItemViewModel && (item as GraphItemViewModel).IsVisible == true)
                {
                    // Stays as the localized "unknown" name when the template has no ChanName
                    // TextBlock.
                    string nameString = StrLocal.FixRecGUIChannelNameUnknown;

                    // ContainerFromItem returns null for an item whose container has not been
                    // generated. Such an item fails the ContentPresenter test below and is left
                    // out of the report.
                    DependencyObject contentPresenter = itemsControl.ItemContainerGenerator.ContainerFromItem(item);
                    ContentPresenter itemContentPresenter = null;

                    if (contentPresenter is ContentPresenter)
                    {
                        DataTemplate contentTemplate;

                        itemContentPresenter = contentPresenter as ContentPresenter;
                        contentTemplate = itemContentPresenter.ContentTemplate;

                        // Looking the name up in the template together with its presenter returns
                        // the element instance that belongs to this pane.
                        object tb_channelName = contentTemplate.FindName("ChanName", itemContentPresenter);
                        if (tb_channelName != null && tb_channelName is TextBlock)
                        {
                            nameString = (tb_channelName as TextBlock).Text;
                        }

                        object cell = contentTemplate.FindName("GraphItemPanel", itemContentPresenter);
                        // A pane without a GraphItemPanel chart surface is left out entirely, even
                        // when its name was found.
                        if (cell != null && cell is SciChartSurface)
                        {
                            SciChartSurface scichart = cell as SciChartSurface;

                            viewsData.Add(new ReportChartDataObject(nameString,
                                                                    GraphImageConverter.ImageWpfToGDI(scichart.ExportToBitmapSource())));
                        }
                    }//if    

                }//if

            }//foreach

            // The report title comes from the graph settings. An empty viewsData list is still
            // imported.
            reportManager.Import(StrLocal.FixRecGUIReportGraphTitle,
                                RecordData.PreparedRecordData.Header.Device.Description,
                                RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
                                RecordData.SourceFileName,
                                GraphSettingsData.Title, viewsData);

            return reportManager;
        }//GetPreparedReport
        //=====================================================================
        //=====================================================================
        //Zoom

        public void ZoomShowAll()
        {
            // Resets the shared X range automatically, which every pane uses.
            GraphSettingsData.GraphChanByChanSetting.AxesXSettings.AutoSharedXRange();
        }
        /// <summary>
        /// Задает время по графику для отображения
        /// </summary>
        public void ZoomTo(DateTime minDateTime, DateTime maxDateTime)
        {
            // Applies the given time range to the shared X axis of all panes at once.
            GraphSettingsData.GraphChanByChanSetting.AxesXSettings.SetSharedXRange(minDateTime, maxDateTime);
        }
        /// <summary>
        /// Same as the overload above, but also passes an offset percentage to the shared X-axis
        /// settings.
        /// </summary>
        public void ZoomTo(DateTime minDateTime, DateTime maxDateTime, byte aOffSetPercent)
        {
            GraphSettingsData.GraphChanByChanSetting.AxesXSettings.SetSharedXRange(minDateTime, maxDateTime, aOffSetPercent);
        }
        #region Events

        #endregion
    }//ChanByChanViewModel
}//namespace
