/*
 * Drives the all-in-one chart screen. Load splits the series into an analog pane and a binary
 * pane, builds a styled line renderer per series on the UI dispatcher, picks a layout mode from
 * the channel counts, and creates the graph, settings and help controls. MainPanel and
 * SecondaryPanel hold the visible graphs, while DialogPanel with IsDialogPanelVisible shows one
 * overlay at a time: settings, help, print preview or PDF export. Print and ExportToPdf are
 * toggles that move the graphs into a preview and put them back from chartVisualMode on close.
 * Each show or hide raises its matching BoolChange event.
 */
using Melvitia.GUICompoment.MVVMCommon;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Models.GraphModels;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Settings;
using Melvitia.Turtle.ControlLibrary;
using Melvitia.Turtle.ControlLibrary.EventHandlers;
using Melvitia.Record.RecordGUI.Views.GraphViews.Graphs;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Controls.Primitives;
using Melvitia.Turtle.ControlLibrary.Colors.Graph;
using Melvitia.Record.RecordGUI.Views.GraphViews.Settings;
using System.Windows.Shapes;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    public class AllInOneViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Raised with true when the settings overlay opens and false when it closes; the help,
        /// print and export events below follow the same pattern.
        /// </summary>
        public event BoolChangeEventHandler ChangeIsSettingsVisibleEvent;

        public event BoolChangeEventHandler ChangeIsHelpVisibleEvent;

        public event BoolChangeEventHandler ChangeIsPrintVisibleEvent;

        public event BoolChangeEventHandler ChangeIsExportVisibleEvent;

        public DialogOkDelegateParam IOExceptionDelegate;

        /// <summary>
        /// Load blocks on this dispatcher with Invoke to build the graph controls, while
        /// ReleaseGraph only queues their disposal with BeginInvoke.
        /// </summary>
        Dispatcher mainDispatcher;

        public Melvitia.Record.RecordGUI.Models.GraphModels.GraphSettingsModel GraphSettingsData { get; private set; }

        public Melvitia.Record.RecordGUI.Models.RecordModel RecordData { get; private set; }

        public FilterViewModel FilterViewModel { get; protected set; }

        private AllInOneItemViewModel analogViewModel;
        public AllInOneItemViewModel AnalogViewModel
        {
            get => analogViewModel;
            set
            {
                if (analogViewModel == value) return;
                analogViewModel = value;
                OnPropertyChanged("AnalogViewModel");
            }
        }
        private AllInOneItemViewModel binarViewModel;
        public AllInOneItemViewModel BinarViewModel
        {
            get => binarViewModel;
            set
            {
                if (binarViewModel == value) return;
                binarViewModel = value;
                OnPropertyChanged("BinarViewModel");
            }
        }

        /// <summary>
        /// This setter has no equality check, so assigning the same control still raises a change
        /// notification.
        /// </summary>
        private ContentControl mainPanel;
        public ContentControl MainPanel
        {
            get => mainPanel;
            set
            {
                mainPanel = value;
                OnPropertyChanged("MainPanel");
            }
        }

        private ContentControl secondaryPanel;
        public ContentControl SecondaryPanel
        {
            get => secondaryPanel;
            set
            {
                if (secondaryPanel == value) return;
                secondaryPanel = value;
                OnPropertyChanged("SecondaryPanel");
            }
        }

        /// <summary>
        /// Together with totalChannelsCount this decides the layout in GetChartVisualMode; Load
        /// sets both before that call.
        /// </summary>
        private int binarChannelsCount;
        public int BinarChannelsCount
        {
            get => binarChannelsCount;
            set
            {
                if (binarChannelsCount == value) return;
                binarChannelsCount = value;
                OnPropertyChanged("BinarChannelsCount");
            }
        }

        private int totalChannelsCount;
        public int TotalChannelsCount
        {
            get => totalChannelsCount;
            set
            {
                if (totalChannelsCount == value) return;
                totalChannelsCount = value;
                OnPropertyChanged("TotalChannelsCount");
            }
        }

        /// <summary>
        /// optionsPanel and helpPanel are built once per Load and swapped into DialogPanel by
        /// ShowGraphSettings and ShowHelp. printDialogPanel is recreated on each Print or
        /// ExportToPdf and cleared on close.
        /// </summary>
        private ContentControl optionsPanel;
        private ContentControl printDialogPanel;
        private ContentControl helpPanel;

        private ContentControl dialogPanel;

        /// <summary>
        /// Chosen during Load; SetChartVisualFromMode reads it to put the graph controls back after
        /// a preview closes.
        /// </summary>
        VisualChartMode chartVisualMode;
        private bool isDialogPanelVisible;

        bool isAllSeriesVisible;

        private ScrollBarVisibility printDialogScrollBarVisibility;
        public ScrollBarVisibility PrintDialogScrollBarVisibility
        {
            get => printDialogScrollBarVisibility;
            set
            {
                if (printDialogScrollBarVisibility == value) return;
                printDialogScrollBarVisibility = value;
                OnPropertyChanged("PrintDialogScrollBarVisibility");
            }
        }

        public bool IsDialogPanelVisible
        {
            get => isDialogPanelVisible;
            set
            {
                if (isDialogPanelVisible == value) return;
                isDialogPanelVisible = value;
                OnPropertyChanged("IsDialogPanelVisible");
            }
        }

        public ContentControl DialogPanel
        {
            get => dialogPanel;
            set
            {
                if (dialogPanel == value) return;
                dialogPanel = value;
                OnPropertyChanged("DialogPanel");
            }
        }

        /// <summary>
        /// Toggled by HideShowAllSeries; the setter notifies even when the value is unchanged.
        /// </summary>
        public bool IsAllSeriesVisible
        {
            get => isAllSeriesVisible;
            set
            {
                isAllSeriesVisible = value;
                OnPropertyChanged("IsAllSeriesVisible");
            }
        }

        private Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Settings.AllInOneGraphSettingsViewModel settingsVM;
        public Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Settings.AllInOneGraphSettingsViewModel SettingsVM
        {
            get => settingsVM;
            set
            {
                if (settingsVM == value) return;
                settingsVM = value;
                OnPropertyChanged("SettingsVM");
            }
        }
        public ICommand HideShowAllSeriesCommand { get; private set; }

        /// <summary>
        /// Called, if assigned, after a print or export preview closes and the graphs are back in
        /// their panels.
        /// </summary>
        private OnChartUpdateDelegate onChartUpdate;
        public OnChartUpdateDelegate OnChartUpdate
        {
            get => onChartUpdate;
            set
            {
                if (OnChartUpdate == value) return;
                onChartUpdate = value;
                OnPropertyChanged("OnChartUpdate");
            }
        }

        /// <summary>
        /// Registers a new theme instance under the name Melvitia on every construction. The panes
        /// and graph controls do not exist until Load runs.
        /// </summary>
        public AllInOneViewModel(Melvitia.Record.RecordGUI.Models.GraphModels.GraphSettingsModel aGraphSettingsData, Melvitia.Record.RecordGUI.Models.RecordModel aRecordData, FilterViewModel filterViewModel, Dispatcher aMainDispatcher)
        {
            GraphSettingsData = aGraphSettingsData;
            RecordData = aRecordData;
            this.mainDispatcher = aMainDispatcher;
            FilterViewModel = filterViewModel;

            Melvitia.Turtle.ControlLibrary.Colors.Graph.MelvitiaTheme theme = new Melvitia.Turtle.ControlLibrary.Colors.Graph.MelvitiaTheme();
            ThemeManager.AddTheme("Melvitia", theme);

            isDialogPanelVisible = false;
            PrintDialogScrollBarVisibility = ScrollBarVisibility.Auto;

            IsAllSeriesVisible = true;
            HideShowAllSeriesCommand = new RelayCommand((o) => HideShowAllSeries());
        }

        /// <summary>
        /// Flips IsAllSeriesVisible first, then applies it to each pane. Showing makes every series
        /// visible. Hiding keeps only the first series that is already visible and hides every
        /// other one: visibility [false, true, true] becomes [false, true, false]. If no series is
        /// visible, all stay hidden. Both panes must already exist, so Load must have run.
        /// </summary>
        private void HideShowAllSeries()
        {
            bool isVisible = false;
            IsAllSeriesVisible = !IsAllSeriesVisible;
            foreach (IChartSeriesViewModel svm in AnalogViewModel.ItemVM.SeriesViewModels)
            {
                if (IsAllSeriesVisible) svm.RenderSeries.IsVisible = true;
                else
                {
                    if (svm.RenderSeries.IsVisible && !isVisible) isVisible = true;
                    else svm.RenderSeries.IsVisible = false;
                }
            }

            // Reset so the binary pane keeps its own first visible series, independently of the
            // analog pane.
            isVisible = false;
            foreach (IChartSeriesViewModel svm in BinarViewModel.ItemVM.SeriesViewModels)
            {
                if (IsAllSeriesVisible) svm.RenderSeries.IsVisible = true;
                else
                {
                    if (svm.RenderSeries.IsVisible && !isVisible) isVisible = true;
                    else svm.RenderSeries.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Reuses the settings control built in Load; before Load, optionsPanel is null and the
        /// overlay has no content.
        /// </summary>
        public void ShowGraphSettings()
        {
            DialogPanel = optionsPanel;
            IsDialogPanelVisible = true;
            if (ChangeIsSettingsVisibleEvent != null) ChangeIsSettingsVisibleEvent(this, new BoolChangeEventArgs(true));
        }

        public void HideGraphSettings()
        {
            IsDialogPanelVisible = false;
            if (ChangeIsSettingsVisibleEvent != null) ChangeIsSettingsVisibleEvent(this, new BoolChangeEventArgs(false));
        }

        public void ShowHelp()
        {
            DialogPanel = helpPanel;
            IsDialogPanelVisible = true;
            if (ChangeIsHelpVisibleEvent != null) ChangeIsHelpVisibleEvent(this, new BoolChangeEventArgs(true));
        }

        public void HideHelp()
        {
            IsDialogPanelVisible = false;
            if (ChangeIsHelpVisibleEvent != null) ChangeIsHelpVisibleEvent(this, new BoolChangeEventArgs(false));
        }

        void PrintPreviewCloseHandler()
        {
            ClosePrintDialog();
            if (ChangeIsPrintVisibleEvent != null) ChangeIsPrintVisibleEvent(this, new BoolChangeEventArgs(false));
        }

        void ExportPreviewCloseHandler()
        {
            CloseExportDialog();
            if (ChangeIsExportVisibleEvent != null) ChangeIsExportVisibleEvent(this, new BoolChangeEventArgs(false));
        }

        /// <summary>
        /// Turns the dialog scroll bars off when the preview signals it is about to print; the next
        /// Print or ExportToPdf sets them back to Auto.
        /// </summary>
        void PrintPreviewBeforePrintHandler()
        {
            PrintDialogScrollBarVisibility = ScrollBarVisibility.Disabled;
        }

        VisualChartMode GetChartVisualMode()
        {
            // Checked in order, so zero binary channels gives OnlyAnalog even when the total is
            // also zero. For example, 0 of 4 gives OnlyAnalog, 4 of 4 gives OnlyBinar and 2 of 5
            // gives AnalogBinar.
            if (binarChannelsCount <= 0)
                return VisualChartMode.OnlyAnalog;
            else if (binarChannelsCount == totalChannelsCount)
                return VisualChartMode.OnlyBinar;
            else
                return VisualChartMode.AnalogBinar;
        }

        /// <summary>
        /// Restores the panels after a preview cleared them. The single-pane cases leave
        /// SecondaryPanel untouched, so it stays null after Print or ExportToPdf.
        /// </summary>
        void SetChartVisualFromMode()
        {
            switch (chartVisualMode)
            {
                case VisualChartMode.OnlyAnalog:
                    MainPanel = graphAnalog;
                    break;
                case VisualChartMode.OnlyBinar:
                    MainPanel = graphBinary;
                    break;
                default:
                    MainPanel = graphAnalog;
                    SecondaryPanel = graphBinary;
                    break;
            }
        }

        /// <summary>
        /// The preview view model is released before SetChartVisualFromMode puts graphAnalog and
        /// graphBinary back into the main panels. OnChartUpdate runs only after the panels are
        /// restored.
        /// </summary>
        void ClosePrintDialog()
        {
            printDialogPanel = null;
            if (ppvm != null) ppvm.Release();
            SetChartVisualFromMode();
            DialogPanel = null;
            IsDialogPanelVisible = false;
            if (OnChartUpdate != null) OnChartUpdate();

            ppvm = null;
            ppm = null;
        }

        /// <summary>
        /// Same steps as ClosePrintDialog except that ppm is left as it is, since the export
        /// preview is built without a print model.
        /// </summary>
        void CloseExportDialog()
        {
            printDialogPanel = null;
            if (ppvm != null) ppvm.Release();
            SetChartVisualFromMode();
            DialogPanel = null;
            IsDialogPanelVisible = false;
            if (OnChartUpdate != null) OnChartUpdate();

            ppvm = null;
        }

        private Melvitia.Record.RecordGUI.Models.GraphModels.PrintPreviewModel ppm;
        private PrintPreviewViewModel ppvm;

        /// <summary>
        /// Works as a toggle. While any overlay is visible, including settings or help, the call
        /// closes through ClosePrintDialog and reports print as hidden instead of opening a
        /// preview.
        /// </summary>
        public void Print()
        {
            if (IsDialogPanelVisible)
            {
                ClosePrintDialog();
                if (ChangeIsPrintVisibleEvent != null) ChangeIsPrintVisibleEvent(this, new BoolChangeEventArgs(false));
            }
            else
            {
                PrintDialogScrollBarVisibility = ScrollBarVisibility.Auto;

                // Both panels are cleared before the graph controls are handed to the preview;
                // ClosePrintDialog puts them back according to chartVisualMode.
                MainPanel = null;
                SecondaryPanel = null;
                ppm = new Melvitia.Record.RecordGUI.Models.GraphModels.PrintPreviewModel();
                ppvm = new PrintPreviewViewModel(ppm, graphAnalog, graphBinary, this.AnalogViewModel.GraphSettingsData,
                    this.RecordData, this.chartVisualMode, this.binarChannelsCount);
                // The handlers are attached to this ppvm only; the close path sets the field to
                // null, so the next Print builds a fresh preview.
                ppvm.OnPrintPreviewClose += PrintPreviewCloseHandler;
                ppvm.OnPrintPreviewBeforePrint += PrintPreviewBeforePrintHandler;
                printDialogPanel = new PrintPreview();
                printDialogPanel.DataContext = ppvm;

                DialogPanel = printDialogPanel;
                IsDialogPanelVisible = true;
                if (ChangeIsPrintVisibleEvent != null) ChangeIsPrintVisibleEvent(this, new BoolChangeEventArgs(true));

            }
        }

        /// <summary>
        /// Same toggle as Print, but it uses the export preview without a PrintPreviewModel and
        /// closes through ExportPreviewCloseHandler and CloseExportDialog.
        /// </summary>
        public void ExportToPdf()
        {
            if (IsDialogPanelVisible)
            {
                CloseExportDialog();
                if (ChangeIsExportVisibleEvent != null) ChangeIsExportVisibleEvent(this, new BoolChangeEventArgs(false));
            }
            else
            {
                PrintDialogScrollBarVisibility = ScrollBarVisibility.Auto;

                MainPanel = null;
                SecondaryPanel = null;
                ppvm = new PrintPreviewViewModel(graphAnalog, graphBinary,
                    this.RecordData, this.chartVisualMode, this.binarChannelsCount);
                printDialogPanel = new PrintPreviewExport();
                printDialogPanel.DataContext = ppvm;
                ppvm.OnPrintPreviewClose += ExportPreviewCloseHandler;
                ppvm.OnPrintPreviewBeforePrint += PrintPreviewBeforePrintHandler;

                DialogPanel = printDialogPanel;
                IsDialogPanelVisible = true;
                if (ChangeIsExportVisibleEvent != null) ChangeIsExportVisibleEvent(this, new BoolChangeEventArgs(true));
            }
        }

        void HelpCloseHandler(object sender, EventArgs e)
        {
            HideHelp();
        }

        /// <summary>
        /// Rebuilds the screen for a new set of series. Old graph controls are released first and
        /// the counts are stored so the layout can be chosen, and two fresh panes share
        /// GraphSettingsData. All control building runs synchronously on mainDispatcher, and the
        /// shared X range is set to the record's bounds only after that call returns.
        /// </summary>
        public void Load(int binarChannelsCount, int totalChannelsCount, ObservableCollection<SharedSeriesDataItem> seriesDataContainer)
        {
            ReleaseGraph();

            this.BinarChannelsCount = binarChannelsCount;
            this.TotalChannelsCount = totalChannelsCount;

            // The analog pane gets its own scroll bar only when there are no binary channels;
            // otherwise the binary pane receives the scroll bar series.
            GraphSettingsData.GraphAllInOneSettings.AnalogScrollBarVisible = this.BinarChannelsCount == 0;

            AnalogViewModel = new AllInOneItemViewModel(GraphSettingsData);
            BinarViewModel = new AllInOneItemViewModel(GraphSettingsData);

            mainDispatcher.Invoke(new Action(() =>
            {
                // Separate counters give each group its own colour sequence: the first analog line
                // and the first binary line both get GetLineColor(0).
                int binarLinesCounter = 0;
                int analogLinesCounter = 0;

                foreach (SharedSeriesDataItem sds in seriesDataContainer)
                {
                    FastLineRenderableSeries lineSeries = new FastLineRenderableSeries();

                    // Each series gets its own style with a 6x6 ellipse rollover marker whose
                    // stroke and fill follow the AllInOneRolloverLineColor resource.
                    FrameworkElementFactory ellipseFactory = new FrameworkElementFactory(typeof(System.Windows.Shapes.Ellipse));
                    ellipseFactory.Name = "Ellipse";
                    ellipseFactory.SetResourceReference(Shape.StrokeProperty, "AllInOneRolloverLineColor");
                    ellipseFactory.SetValue(Shape.StrokeThicknessProperty, 1.0);
                    ellipseFactory.SetResourceReference(Shape.FillProperty, "AllInOneRolloverLineColor");
                    ellipseFactory.SetValue(Shape.WidthProperty, 6.0);
                    ellipseFactory.SetValue(Shape.HeightProperty, 6.0);

                    ControlTemplate markerTemplate = new ControlTemplate(typeof(PointMarker));
                    markerTemplate.VisualTree = ellipseFactory;

                    Style newStyle = new Style(typeof(FastLineRenderableSeries));
                    newStyle.Setters.Add(new Setter(BaseRenderableSeries.RolloverMarkerTemplateProperty, markerTemplate));
                    lineSeries.Style = newStyle;

                    lineSeries.DataSeries = sds.Data;
                    if (sds.IsBinar)
                    {
                        lineSeries.SeriesColor = Melvitia.Turtle.ControlLibrary.Colors.Graph.GraphLineColors.GetLineColor(binarLinesCounter);
                        binarLinesCounter++;
                    }
                    else
                    {
                        lineSeries.SeriesColor = Melvitia.Turtle.ControlLibrary.Colors.Graph.GraphLineColors.GetLineColor(analogLinesCounter);
                        analogLinesCounter++;
                    }
                    // All lines share one Y axis id, and binary series are drawn as digital lines
                    // through IsDigitalLine.
                    lineSeries.YAxisId = "yax";
                    lineSeries.IsDigitalLine = sds.IsBinar;

                    ChartSeriesViewModel svm = new ChartSeriesViewModel(sds.Data, lineSeries);

                    // The series goes to the pane that matches IsBinar, and a binary line also
                    // registers its true/false descriptions with that pane's label provider.
                    if (sds.IsBinar)
                        binarViewModel.AddNewBinaryLine(svm, sds.BinarStateTrueDescription, sds.BinarStateFalseDescription);
                    else
                        analogViewModel.AddNewAnalogLine(svm);

                }

                // Computed from the counts passed to Load, not from the series actually added
                // above.
                chartVisualMode = GetChartVisualMode();

                settingsVM = new AllInOneGraphSettingsViewModel(GraphSettingsData, chartVisualMode);
                settingsVM.OkCommandDelegate = () => HideGraphSettings();
                optionsPanel = new AllInOneGraphSettings() { DataContext = settingsVM };
                AllInOneHelpViewModel helpVM = new AllInOneHelpViewModel();
                helpVM.OnCloseHelp = HelpCloseHandler;
                helpPanel = new AllInOneHelp() { DataContext = helpVM };
                // Only the graph controls the mode needs are created: in OnlyAnalog graphBinary
                // stays null after ReleaseGraph, and in OnlyBinar graphAnalog does. The scroll bar
                // series is filled only when a binary pane is shown.
                switch (chartVisualMode)
                {
                    case VisualChartMode.OnlyAnalog:
                        graphAnalog = new GraphAllInOneAnalogWrap { DataContext = AnalogViewModel };
                        MainPanel = graphAnalog;
                        SecondaryPanel = null;
                        break;
                    case VisualChartMode.OnlyBinar:
                        graphBinary = new GraphAllInOneBinarWrap { DataContext = BinarViewModel };
                        BinarViewModel.InitializeScrollBarSeriesData(this.RecordData.PreparedRecordData.MinDateTime,
                            this.RecordData.PreparedRecordData.MaxDateTime);
                        MainPanel = graphBinary;
                        SecondaryPanel = null;
                        break;
                    case VisualChartMode.AnalogBinar:
                        graphAnalog = new GraphAllInOneAnalogWrap { DataContext = AnalogViewModel };
                        graphBinary = new GraphAllInOneBinarWrap { DataContext = BinarViewModel };
                        BinarViewModel.InitializeScrollBarSeriesData(this.RecordData.PreparedRecordData.MinDateTime,
                            this.RecordData.PreparedRecordData.MaxDateTime);
                        MainPanel = graphAnalog;
                        SecondaryPanel = graphBinary;
                        break;
                    default:
                        break;
                }
            }));

            // Runs after the dispatcher call has returned, so the graph controls already exist
            // when the shared X range is set.
            GraphSettingsData.GraphAllInOneSettings.AxesXSettings.InitializeSharedXRange(this.RecordData.PreparedRecordData.MinDateTime,
                this.RecordData.PreparedRecordData.MaxDateTime);
        }

        /// <summary>
        /// Both panes share one settings object, so this single call returns the X axis of the
        /// analog and binary graphs to its automatic range together.
        /// </summary>
        public void ZoomShowAll()
        {
            GraphSettingsData.GraphAllInOneSettings.AxesXSettings.AutoSharedXRange();
        }

        /// <summary>
        /// Sets one shared range that applies to both panes.
        /// </summary>
        public void ZoomTo(DateTime minDateTime, DateTime maxDateTime)
        {
            GraphSettingsData.GraphAllInOneSettings.AxesXSettings.SetSharedXRange(minDateTime, maxDateTime);
        }

        /// <summary>
        /// The fields are cleared at once so new graphs can be assigned straight away, while
        /// disposal of the old controls is queued on the dispatcher and happens later. A field that
        /// was already null is skipped.
        /// </summary>
        private void ReleaseGraph()
        {
            GraphAllInOneAnalogWrap oldGraphAnalog = graphAnalog;
            GraphAllInOneBinarWrap oldGraphBinary = graphBinary;
            graphAnalog = null;
            graphBinary = null;
            mainDispatcher.BeginInvoke(new Action(() =>
            {
                if (oldGraphAnalog != null)
                {
                    oldGraphAnalog.Dispose();
                }
                if (oldGraphBinary != null)
                {
                    oldGraphBinary.Dispose();
                }
            }));
        }

        private GraphAllInOneAnalogWrap graphAnalog;
        private GraphAllInOneBinarWrap graphBinary;

        #region dispose_region
        /// <summary>
        /// The graph controls are only queued for disposal, so they are disposed after this
        /// returns, when the dispatcher runs the queued work.
        /// </summary>
        public void Dispose()
        {
            ReleaseGraph();
        }
        #endregion dispose_region


    }
}
