/*
 * Backs the export and report menu for one loaded record, giving a command for each export target.
 * The table exports (PDF, XLS and CSV) use the filtered rows, the statistics exports use the
 * statistics view model's channel lists, and the report headers take device details from the
 * prepared record data. Most commands build their data on the calling thread, then queue the file
 * write on the wrapper's MainDispatcher with BeginInvoke and pass any IOException to
 * IOExceptionAction. The database export reuses the wrapper's own command, and its state and
 * progress callbacks are redirected here so the view can bind to them. Graph exports are handed to
 * the wrapper unchanged.
 */
using Abt.Controls.SciChart.Visuals;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.ReadWriteCsv;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Resources;
using Melvitia.Reports;
using Melvitia.Turtle.ControlLibrary;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace Melvitia.Record.RecordGUI.ViewModels.ExportAndReportViewModels
{
    class ExportAndReportMenuVM : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor. Every command reads its record data, dispatcher and error
        /// callback from here at the moment it runs, not when it is created.
        /// </summary>
        ExportAndReportWrapper exportAndReportWrapper;
        /// <summary>
        /// Changed only by the StateChangedAction callback that the constructor installs on
        /// ExportToDbWrapper.
        /// </summary>
        private bool exportToDBState = false;
        /// <summary>
        /// Changed only by the ProgressChangedAction callback that the constructor installs on
        /// ExportToDbWrapper.
        /// </summary>
        private int exportToDBProgress = 0;
        /// <summary>
        /// ReportCommand calls this with its command parameter and does not check it for null.
        /// </summary>
        private Action<object> GoToReportAction = null;

        /// <summary>
        /// The setter has no equality check, so every progress report from the wrapper raises a
        /// change notification, even when the value is the same.
        /// </summary>
        public int ExportToDBProgress
        {
            get
            {
                return exportToDBProgress;
            }

            set
            {
                exportToDBProgress = value;
                OnPropertyChanged("ExportToDBProgress");
            }
        }

        /// <summary>
        /// Like ExportToDBProgress, every assignment raises a notification.
        /// </summary>
        public bool ExportToDBState
        {
            get
            {
                return exportToDBState;
            }

            set
            {
                exportToDBState = value;
                OnPropertyChanged("ExportToDBState");
            }
        }



        /// <summary>
        /// Steps run in order: the database command is taken from the wrapper, its callbacks are
        /// replaced, and then the remaining commands are built. Until initCommands runs, those
        /// other command properties are null.
        /// </summary>
        public ExportAndReportMenuVM(ExportAndReportWrapper exportAndReportWrapper, Action<object> GoToReportAction)
        {
            this.exportAndReportWrapper = exportAndReportWrapper;
            this.GoToReportAction = GoToReportAction;

            ExportToDbCommand = exportAndReportWrapper.ExportToDbWrapper.Command;

            // Plain assignment replaces any callback the wrapper already held. Only one view model
            // at a time receives the database state and progress.
            exportAndReportWrapper.ExportToDbWrapper.StateChangedAction = (state) =>
            {
                ExportToDBState = state;
            };
            exportAndReportWrapper.ExportToDbWrapper.ProgressChangedAction = (value) =>
            {
                ExportToDBProgress = value;
            };

            initCommands();
        }

        /// <summary>
        /// This is the wrapper's own command instance. Its execute and can-execute logic live in
        /// ExportToDbWrapper.
        /// </summary>
        public RelayCommand ExportToDbCommand { get; private set; }

        public RelayCommand ExportTableToPDFCommand { get; private set; }

        public RelayCommand ExportTableToCSVCommand { get; private set; }

        public RelayCommand ExportTableToXLSCommand { get; private set; }

        public RelayCommand ExportGraphAllInOneTOPDFCommand { get; private set; }

        public RelayCommand ExportGraphByChannelsToPDFCommand { get; private set; }

        public RelayCommand ExportStatToPDFCommand { get; private set; }

        public RelayCommand ExportStatToXLSCommand { get; private set; }

        public RelayCommand ReportCommand { get; private set; }

        private void initCommands()
        {
            ExportTableToPDFCommand = new RelayCommand((o) =>
            {
                // The estimate is max(1, columns / 5) multiplied by rows / 40, using integer
                // division. For example, 12 columns and 10,000 rows give 2 × 250 = 500, which is
                // not above 500, so the export runs at once. 12 columns and 10,040 rows give 2 ×
                // 251 = 502, which triggers the prompt. Fewer than 40 rows always gives 0.
                if ((exportAndReportWrapper.RecordData.FilteredRecordData.CountColumns < 5 ?
                    1 : exportAndReportWrapper.RecordData.FilteredRecordData.CountColumns / 5) *
                    (exportAndReportWrapper.RecordData.FilteredRecordData.CountRows / 40) > 500)
                {
                    // The first callback runs the export and the second does nothing. If
                    // LotOfPagesAction is null, the ?. skips the call, so a large table is not
                    // exported at all.
                    exportAndReportWrapper.LotOfPagesAction?.Invoke((o1) =>
                    {
                        ExportTableToPDF();
                    }, (o1) =>
                    {

                    });
                }
                else
                {
                    ExportTableToPDF();
                }
            });

            // Uses the same size estimate and threshold as the PDF table command.
            ExportTableToXLSCommand = new RelayCommand((o) =>
            {
                if ((exportAndReportWrapper.RecordData.FilteredRecordData.CountColumns < 5 ?
                    1 : exportAndReportWrapper.RecordData.FilteredRecordData.CountColumns / 5) *
                    (exportAndReportWrapper.RecordData.FilteredRecordData.CountRows / 40) > 500)
                {
                    exportAndReportWrapper.LotOfPagesAction?.Invoke((o1) =>
                    {
                        ExportTableToXLS();
                    }, (o1) =>
                    {

                    });
                }
                else
                {
                    ExportTableToXLS();
                }
            });

            // The whole CSV is built in memory as rows of strings before the save dialog is shown.
            // Closing the dialog without saving throws this work away.
            ExportTableToCSVCommand = new RelayCommand((o) =>
            {
                List<CsvRow> csvData = new List<CsvRow>();

                // The first row holds the column headers. Its layout must match the field order
                // produced for each data row below.
                CsvRow csvRow = new CsvRow();

                //Заполнение заголовков столбцов

                foreach (ColumnDataGrid column in exportAndReportWrapper.RecordData.FilteredRecordData.Header.Device.Columns)
                {
                    // SpecialChannel columns are skipped here and also in the data loop, which
                    // keeps headers and values aligned.
                    if (!(column is SpecialChannel))
                    {
                        // An averaged analog channel becomes three fields (avg, min, max), and
                        // each data row writes three matching values.
                        if (column is AnalogChannel && (column as AnalogChannel).IsAverageValue)
                        {
                            csvRow.Add((column as AnalogChannel).ToStringIgnoreIsAverage() + " (avg)");
                            csvRow.Add((column as AnalogChannel).ToStringIgnoreIsAverage() + " (min)");
                            csvRow.Add((column as AnalogChannel).ToStringIgnoreIsAverage() + " (max)");
                        }
                        else
                        {
                            csvRow.Add(column.ToString());
                        }
                    }
                }

                csvData.Add(csvRow);


                foreach (object[] itemRow in exportAndReportWrapper.RecordData.FilteredRecordData.Data)
                {
                    csvRow = new CsvRow();

                    // The first DateTimeCell anywhere in the row becomes the first field, or an
                    // empty field if the row has none.
                    object itemCell = itemRow.FirstOrDefault(ch => ch is DateTimeCell);

                    if (itemCell != null)
                    {
                        csvRow.Add((itemCell as DateTimeCell).DateTime.ToString());
                    }
                    else
                    {
                        csvRow.Add(string.Empty);
                    }

                    // Starts at index 1 because the first field was already written from the date
                    // cell. Each cell is matched to Header.Device.Columns at the same index, so a
                    // row longer than the column list would throw.
                    for (int i = 1; i < itemRow.Length; i++)
                    {
                        itemCell = itemRow[i];
                        ColumnDataGrid column = exportAndReportWrapper.RecordData.FilteredRecordData.Header.Device.Columns[i];
                        if (!(column is SpecialChannel))
                        {
                            if (column is AnalogChannel && (column as AnalogChannel).IsAverageValue)
                            {
                                // A missing cell, or one that is not an AnalogAverageSample, still
                                // writes three empty fields, so the row keeps the same field count
                                // as the header.
                                if (itemCell != null && itemCell is AnalogAverageSample)
                                {
                                    AnalogAverageSample cell = itemCell as AnalogAverageSample;
                                    csvRow.Add(cell.ValueToString());
                                    csvRow.Add(cell.MinValueToString());
                                    csvRow.Add(cell.MaxValueToString());
                                }
                                else
                                {
                                    csvRow.Add(string.Empty);
                                    csvRow.Add(string.Empty);
                                    csvRow.Add(string.Empty);
                                }
                            }
                            else
                            {
                                if (itemCell != null)
                                {
                                    csvRow.Add(itemCell.ToString());
                                }
                                else
                                {
                                    csvRow.Add(string.Empty);
                                }
                            }
                        }
                    }

                    csvData.Add(csvRow);
                }

                // The dialog opens in the folder of the source record file and suggests that
                // file's name without its extension.
                SaveFileDialog fileDialog = new SaveFileDialog()
                {
                    InitialDirectory = System.IO.Path.GetDirectoryName(exportAndReportWrapper.RecordData.SourceFileName),
                    FileName = System.IO.Path.GetFileNameWithoutExtension(exportAndReportWrapper.RecordData.SourceFileName),
                    DefaultExt = "csv",
                    Filter = string.Format("{0} (*.csv)|*.csv", StrLocal.FixCSVFiles)
                };


                // BeginInvoke returns at once, so the command finishes before the dialog appears.
                // The closure keeps csvData and the dialog alive until the queued action runs.
                exportAndReportWrapper.MainDispatcher.BeginInvoke(new Action
                        (
                            () =>
                            {
                                try
                                {
                                    bool? clickResult = fileDialog.ShowDialog();

                                    // ShowDialog returns null or false when the user cancels, and
                                    // then nothing is written.
                                    if (clickResult != true) // выбран отказ сохранения
                                    {
                                        return;
                                    }

                                    // The using block closes the writer even if a row write
                                    // throws. An IOException is then reported by the catch below.
                                    using (CsvFileWriter fileWriter = new CsvFileWriter(fileDialog.FileName))
                                    {
                                        foreach (CsvRow closedCsvRow in csvData)
                                        {
                                            fileWriter.WriteRow(closedCsvRow);
                                        }
                                    }
                                }
                                catch (System.IO.IOException ioException)
                                {
                                    // Only IOException is caught here. Any other exception escapes
                                    // into the dispatcher.
                                    exportAndReportWrapper.IOExceptionAction.Invoke(ioException);
                                }
                            }
                        ));
            });

            // Both graph exports are carried out entirely by the wrapper.
            ExportGraphAllInOneTOPDFCommand = new RelayCommand((o) =>
            {
                exportAndReportWrapper.ExportGraphAllInOneToPDF();
            });

            ExportGraphByChannelsToPDFCommand = new RelayCommand((o) =>
            {
                exportAndReportWrapper.ExportGraphsByChanToPDF();
            });

            ExportStatToPDFCommand = new RelayCommand((o) =>
            {
                // The header time range comes from PreparedRecordData, not the filtered data.
                // ToList copies the current statistics channels, so later changes to the view
                // model's collections do not reach this report.
                ReportStats reportStatsManager = new ReportStats();
                reportStatsManager.Import(StrLocal.FixRecGUIReportStatisticsTitle,
                            exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.Description,
                            exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
                            exportAndReportWrapper.RecordData.SourceFileName,
                            exportAndReportWrapper.RecordData.RecordData.RecordInfo.Description,
                            exportAndReportWrapper.RecordData.PreparedRecordData.MinDateTime,
                            exportAndReportWrapper.RecordData.PreparedRecordData.MaxDateTime,
                            exportAndReportWrapper.StatisticsViewModel.AnalogChannels.ToList(),
                            exportAndReportWrapper.StatisticsViewModel.BinaryChannels.ToList());

                exportAndReportWrapper.MainDispatcher.BeginInvoke(new Action
                        (
                            () =>
                            {
                                try
                                {
                                    // The output folder and base file name both come from the
                                    // source record file.
                                    reportStatsManager.ExportToAdobe(System.IO.Path.GetDirectoryName(exportAndReportWrapper.RecordData.SourceFileName),
                                                            System.IO.Path.GetFileNameWithoutExtension(exportAndReportWrapper.RecordData.SourceFileName));
                                }
                                catch (System.IO.IOException ioException)
                                {
                                    exportAndReportWrapper.IOExceptionAction.Invoke(ioException);
                                }

                                // Runs after a successful export or a caught IOException. Any
                                // other exception skips this Dispose.
                                reportStatsManager.Dispose();
                            }
                        ));
            });

            ExportStatToXLSCommand = new RelayCommand((o) =>
            {
                // Built the same way as the PDF statistics report, but written with ExportToExcel.
                ReportStats reportStatsManager = new ReportStats();
                reportStatsManager.Import(StrLocal.FixRecGUIReportStatisticsTitle,
                            exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.Description,
                            exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
                            exportAndReportWrapper.RecordData.SourceFileName,
                            exportAndReportWrapper.RecordData.RecordData.RecordInfo.Description,
                            exportAndReportWrapper.RecordData.PreparedRecordData.MinDateTime,
                            exportAndReportWrapper.RecordData.PreparedRecordData.MaxDateTime,
                            exportAndReportWrapper.StatisticsViewModel.AnalogChannels.ToList(),
                            exportAndReportWrapper.StatisticsViewModel.BinaryChannels.ToList());

                exportAndReportWrapper.MainDispatcher.BeginInvoke(new Action
                        (
                            () =>
                            {
                                try
                                {
                                    reportStatsManager.ExportToExcel(System.IO.Path.GetDirectoryName(exportAndReportWrapper.RecordData.SourceFileName),
                                        System.IO.Path.GetFileNameWithoutExtension(exportAndReportWrapper.RecordData.SourceFileName));
                                }
                                catch (System.IO.IOException ioException)
                                {
                                    exportAndReportWrapper.IOExceptionAction.Invoke(ioException);
                                }

                                reportStatsManager.Dispose();
                            }
                        ));
            });

            ReportCommand = new RelayCommand((o) =>
            {
                // Forwards the command parameter unchanged to the navigation callback.
                GoToReportAction(o);
            });
        }  

        /// <summary>
        /// Sets the report's alarm and state display before Import, turning alarms off but keeping
        /// their header titles. The PDF table path sets none of these, so it uses the ReportValues
        /// defaults.
        /// </summary>
        private void ExportTableToXLS()
        {
            ReportValues reportManager = new ReportValues();

            reportManager.ConfigAlarms.Enabled = false;
            reportManager.ConfigAlarms.EnabledHeaderTitles = true;
            reportManager.ConfigAlarms.Presentation = Reports.Settings.PresentationAlarms.ColorOnWhite;
            reportManager.ConfigStates.Presentation = Reports.Settings.PresentationStates.ColorOnWhiteWithName;

            // Device details come from PreparedRecordData, while the time range and rows come from
            // FilteredRecordData, so only the filtered points are exported.
            reportManager.Import(StrLocal.FixRecGUIReportValuesTitle,
                          exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.Description,
                          exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
                          exportAndReportWrapper.RecordData.SourceFileName,
                          exportAndReportWrapper.RecordData.RecordData.RecordInfo.Description,
                          exportAndReportWrapper.RecordData.FilteredRecordData.MinDateTime,
                          exportAndReportWrapper.RecordData.FilteredRecordData.MaxDateTime,
                          exportAndReportWrapper.RecordData.FilteredRecordData); // передаются выделенные в таблице точки

            // The report object is created and filled now, but the export and Dispose are queued
            // on the main dispatcher.
            exportAndReportWrapper.MainDispatcher.BeginInvoke(new Action
                    (
                        () =>
                        {
                            try
                            {
                                reportManager.ExportToExcel(System.IO.Path.GetDirectoryName(exportAndReportWrapper.RecordData.SourceFileName),
                                        System.IO.Path.GetFileNameWithoutExtension(exportAndReportWrapper.RecordData.SourceFileName));
                            }
                            catch (System.IO.IOException ioException)
                            {
                                exportAndReportWrapper.IOExceptionAction.Invoke(ioException);
                            }

                            reportManager.Dispose();
                        }
                    ));
        }

        /// <summary>
        /// Builds the same report as ExportTableToXLS without the alarm and state settings, and
        /// exports it with ExportToAdobe.
        /// </summary>
        private void ExportTableToPDF()
        {
            ReportValues reportManager = new ReportValues();

            reportManager.Import(StrLocal.FixRecGUIReportValuesTitle,
                          exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.Description,
                          exportAndReportWrapper.RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
                          exportAndReportWrapper.RecordData.SourceFileName,
                          exportAndReportWrapper.RecordData.RecordData.RecordInfo.Description,
                          exportAndReportWrapper.RecordData.FilteredRecordData.MinDateTime,
                          exportAndReportWrapper.RecordData.FilteredRecordData.MaxDateTime,
                          exportAndReportWrapper.RecordData.FilteredRecordData); // передаются выделенные в таблице точки

            exportAndReportWrapper.MainDispatcher.BeginInvoke(new Action
                    (
                        () =>
                        {
                            try
                            {
                                reportManager.ExportToAdobe(System.IO.Path.GetDirectoryName(exportAndReportWrapper.RecordData.SourceFileName),
                                                        System.IO.Path.GetFileNameWithoutExtension(exportAndReportWrapper.RecordData.SourceFileName));
                            }
                            catch (System.IO.IOException ioException)
                            {
                                exportAndReportWrapper.IOExceptionAction.Invoke(ioException);
                            }

                            // Reached after success or a caught IOException. Any other exception
                            // type skips disposal.
                            reportManager.Dispose();
                        }
                    ));
        }

    }//ExportAndReportMenuVM
}
