/*
 * Carries, as settable properties, what the export and report code needs: the record model, the
 * main thread's dispatcher, a progress wrapper for database export, the statistics view model and
 * several callbacks. Every member is a plain auto-property with no checks, so any of them stays
 * null until a caller assigns it.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.ExportAndReportViewModels
{
    using System;
    using System.Windows.Threading;

    using Models;
    using StatisticsViewModels;
    using Turtle.ControlLibrary.Wrappers;

    public class ExportAndReportWrapper
    {
        #region Props

        public RecordModel RecordData { get; set; }

        public Dispatcher MainDispatcher { get; set; }

        public CommandStateProgressWrapper ExportToDbWrapper { get; set; }

        /// <summary>
        /// Takes two object callbacks as its arguments; what is done with them depends on the
        /// action assigned.
        /// </summary>
        public Action<Action<object>, Action<object>> LotOfPagesAction { get; set; }

        public Action<object> IOExceptionAction { get; set; }

        public StatisticsViewModel StatisticsViewModel { get; set; }

        public Action ExportGraphAllInOneToPDF { get; set; }

        public Action ExportGraphsByChanToPDF { get; set; }

        #endregion
    }
}
