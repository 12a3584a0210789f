/*
 * Shows a controller's filtered record in a grid and sends the window's graph buttons to the
 * controller's graph view models. The constructor binds the window to the controller. It builds
 * the grid once at start and again whenever the filter view model reports that filtering has
 * ended. FillTable replaces every column using the filtered model's header, and binds column i to
 * element i of each row array.
 */
namespace Melvitia.Record.RecordGUI.Example
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public partial class MainWindow : Window
    {
        private readonly RecordGUIController controller;

        public MainWindow(RecordGUIController aController, string family)
        {
            this.controller = aController;
            this.InitializeComponent();
            this.Title = "Record GUI example: " + family;
            this.DataContext = aController;

            // Only a change that leaves IsFiltering false rebuilds the grid, so switching
            // filtering on leaves the current columns and rows in place.
            this.controller.FilterViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "IsFiltering" && !this.controller.FilterViewModel.IsFiltering)
                {
                    this.FillTable();
                }
            };
            this.FillTable();
        }

        private void FillTable()
        {
            var data = this.controller.RecordModel.FilteredRecordData;
            // Columns are cleared first because a new filter can drop channels, and the old column
            // set would not match the new row width.
            this.table.Columns.Clear();
            for (int i = 0; i < data.CountColumns; i++)
            {
                // The binding path "[i]" indexes the object[] row. The header is the column's
                // ToString, so an analog column with description "Temperature" and unit "°C" is
                // titled "Temperature [°C]".
                this.table.Columns.Add(new DataGridTextColumn { Header = data.Header.Device.Columns[i].ToString(), Binding = new Binding("[" + i + "]") });
            }

            // A List gives no change notifications, so rows show as they were when it was
            // assigned; the next FillTable call assigns the new list.
            this.table.ItemsSource = data.Data;
        }

        private void PrintChanByChan(object sender, RoutedEventArgs e) => this.controller.GraphController.ChanByChanVM.Print(this.controller.ChanByChanView);

        private void ExportChanByChanToPdf(object sender, RoutedEventArgs e) => this.controller.GraphController.ChanByChanVM.ExportToPdf(this.controller.ChanByChanView);

        private void ShowAllInOneSettings(object sender, RoutedEventArgs e) => this.controller.GraphController.AllInOneVM.ShowGraphSettings();

        private void ShowAllInOneHelp(object sender, RoutedEventArgs e) => this.controller.GraphController.AllInOneVM.ShowHelp();

        private void PrintAllInOne(object sender, RoutedEventArgs e) => this.controller.GraphController.AllInOneVM.Print();

        private void ExportAllInOneToPdf(object sender, RoutedEventArgs e) => this.controller.GraphController.AllInOneVM.ExportToPdf();
    }
}
