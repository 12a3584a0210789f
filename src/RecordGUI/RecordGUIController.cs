/*
 * Builds and wires the viewing GUI for one record. A subclass makes the record model, and the
 * constructor then builds a filter view model, a graph controller, statistics, the
 * channel-by-channel graph view, and an export/report wrapper with its menu, all sharing that
 * model. Creation order matters because each piece takes the ones made before it. When a filter is
 * applied, the filter view model calls back into ApplyFilter, which filters the model, reloads
 * statistics and zooms both graphs to the filtered time span.
 */
namespace Melvitia.Record.RecordGUI
{
    using System;
    using System.Windows.Threading;

    using Melvitia.GUICompoment.MVVMCommon;
    using Melvitia.RecordCodecs;
    using Models;
    using RecordDataTypes.DataGridModels;
    using Turtle.ControlLibrary.Wrappers;
    using ViewModels;
    using ViewModels.ExportAndReportViewModels;
    using ViewModels.GraphViewModels;
    using ViewModels.StatisticsViewModels;
    using Views.GraphViews.Graphs;

    /// <summary>
    /// Subclasses only supply the record model, through CreateDependentRecordModel; all wiring
    /// stays here.
    /// </summary>
    public abstract class RecordGUIController : IDisposable
    {
        #region Props

        /// <summary>
        /// The filter, graphs, statistics and export wrapper all hold this one instance, so
        /// filtering it changes what every one of them shows.
        /// </summary>
        public RecordModel RecordModel { get; private set; }

        public FilterViewModel FilterViewModel { get; private set; }

        public RecordDataGraphController GraphController { get; private set; }

        public StatisticsViewModel StatisticsViewModel { get; private set; }

        public ExportAndReportWrapper ExportAndReportWrapper { get; private set; }

        public ViewModelBase ExportAndReportMenu { get; private set; }

        /// <summary>
        /// Created on the main dispatcher thread in the constructor and set back to null by
        /// Dispose.
        /// </summary>
        public GraphChanByChan ChanByChanView { get; private set; }

        /// <summary>
        /// The menu reads this when a report is requested, not at construction, so it can be
        /// assigned later; while it is null the request does nothing.
        /// </summary>
        public Action<object> GoToReportAction { get; set; }

        #endregion

        #region Constructor

        protected RecordGUIController(RecordData recordData,
            Dispatcher mainDispatcher,
            string sourceName,
            VisionDataModel.VisionDataModel aVisionData,
            CommandStateProgressWrapper commandStateProgressWrapper)
        {
            // Runs from the base constructor, before any subclass constructor body has run, so the
            // override cannot rely on state that its own constructor sets.
            this.RecordModel = this.CreateDependentRecordModel(recordData, sourceName, aVisionData);

            this.FilterViewModel = new FilterViewModel(this.RecordModel);
            // Filter changes come back through this delegate into ApplyFilter, which keeps
            // statistics and graph zoom in step with the model.
            this.FilterViewModel.ApplyFilterDel = this.ApplyFilter;

            this.GraphController = new RecordDataGraphController(this.RecordModel, this.FilterViewModel, mainDispatcher, recordData.RecordInfo.Description);
            this.StatisticsViewModel = new StatisticsViewModel(this.RecordModel, this.FilterViewModel, mainDispatcher);
            // A WPF element must be created on the thread that owns it. Invoke blocks until the
            // view exists, so ChanByChanView is set before the export lambdas below can use it.
            mainDispatcher.Invoke(new Action(() =>
            {
                this.ChanByChanView = new GraphChanByChan { DataContext = this.GraphController.ChanByChanVM };
            }));

            // The two PDF export lambdas read GraphController and ChanByChanView when they are
            // run, not when the wrapper is built.
            this.ExportAndReportWrapper = new ExportAndReportWrapper
            {
                RecordData = this.RecordModel,
                MainDispatcher = mainDispatcher,
                ExportToDbWrapper = commandStateProgressWrapper,
                StatisticsViewModel = this.StatisticsViewModel,
                ExportGraphAllInOneToPDF = () => this.GraphController.AllInOneVM.ExportToPdf(),
                ExportGraphsByChanToPDF = () => this.GraphController.ChanByChanVM.ExportToPdf(this.ChanByChanView)
            };
            // IO error messages from the graphs go to the wrapper's IOExceptionAction, which is
            // looked up at call time; a message is dropped while that action is null.
            this.GraphController.IOExceptionDelegate = message =>
            {
                if (this.ExportAndReportWrapper.IOExceptionAction != null)
                {
                    this.ExportAndReportWrapper.IOExceptionAction(message);
                }
            };
            this.ExportAndReportMenu = new ExportAndReportMenuVM(this.ExportAndReportWrapper, o =>
            {
                if (this.GoToReportAction != null)
                {
                    this.GoToReportAction(o);
                }
            });
        }

        #endregion

        #region Methods

        protected abstract Models.RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData);

        /// <summary>
        /// The order matters. The model must be filtered before Load and before FilteredRecordData
        /// is read, or the statistics and zoom would show the previous filter. For example, a
        /// filter narrowing the span to 10:00–12:00 makes both graphs zoom to exactly that span.
        /// </summary>
        private void ApplyFilter(FilterModel aFilter)
        {
            this.RecordModel.ApplyFilter(aFilter);
            this.StatisticsViewModel.Load();

            var filtered = this.RecordModel.FilteredRecordData;
            this.GraphController.ChanByChanVM.ZoomTo(filtered.MinDateTime, filtered.MaxDateTime);
            this.GraphController.AllInOneVM.ZoomTo(filtered.MinDateTime, filtered.MaxDateTime);
        }

        /// <summary>
        /// Releases the graph controller and statistics view model and drops the view reference;
        /// the export wrapper and menu are left as they are.
        /// </summary>
        public void Dispose()
        {
            this.GraphController.Dispose();
            this.StatisticsViewModel.Dispose();
            this.ChanByChanView = null;
        }

        #endregion
    }
}
