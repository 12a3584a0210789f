/*
 * Builds a synthetic two-day record and passes it to a controller chosen by family name, all
 * inside one WPF application. The controller is built on a thread-pool thread but receives the UI
 * dispatcher. The host callbacks for I/O errors, long exports and report navigation are set back
 * on the UI thread before the window opens. After Run returns, the controller is disposed.
 */
namespace Melvitia.Record.RecordGUI.Example
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;

    using Melvitia.GUICompoment.MVVMCommon;
    using Melvitia.RecordCodecs;
    using Melvitia.Turtle.ControlLibrary.Wrappers;
    using Melvitia.Utils.ConvertUtils;

    /// <summary>
    /// Does the host's part: builds a decoded record, opens it off the UI thread with the controller of the family named
    /// on the command line (Commeter, MSUnit, Multilogger, RSLogger, ULogger) and shows all its jobs in one window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var application = new Application();
            // With no argument the family is RSLogger; any name that Open does not match also ends
            // in the RSLogger controller.
            var family = args.Length > 0 ? args[0] : "RSLogger";
            // The export-to-database wrapper is driven by hand. It reports busy, then full
            // progress, shows a message and reports idle, so each command runs one complete state
            // cycle.
            var exportToDb = new CommandStateProgressWrapper();
            exportToDb.Command = new RelayCommand(o =>
            {
                exportToDb.StateChangedAction(true);
                exportToDb.ProgressChangedAction(100);
                MessageBox.Show("The host exports the record to its database.");
                exportToDb.StateChangedAction(false);
            });

            RecordGUIController controller = null;
            // The work starts in Startup, so the message loop is already running when Dispatcher
            // is read and the window is shown.
            application.Startup += async (sender, e) =>
            {
                var dispatcher = application.Dispatcher;
                // Task.Run keeps record preparation off the UI thread. The await resumes on the UI
                // thread through WPF's synchronization context, which is why the callbacks and
                // window below can touch UI objects.
                controller = await Task.Run(() => Open(family, CreateRecord(), dispatcher, new VisionDataModel.VisionDataModel(), exportToDb));
                controller.ExportAndReportWrapper.IOExceptionAction = error => MessageBox.Show(error.ToString());
                // The library passes two continuations, and exactly one of them is called, with
                // null, depending on the user's Yes or No.
                controller.ExportAndReportWrapper.LotOfPagesAction = (onYes, onNo) =>
                {
                    if (MessageBox.Show("The export has a lot of pages. Go on?", "Export", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        onYes(null);
                    }
                    else
                    {
                        onNo(null);
                    }
                };
                controller.GoToReportAction = o => MessageBox.Show("The host opens its report.");
                new MainWindow(controller, family).Show();
            };
            application.Run();
            // The null-conditional covers an application that ends before the startup handler has
            // assigned the controller.
            controller?.Dispose();
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "rslogger" or an unknown name both give the
        /// RSLogger controller. Every controller receives the same source name "example.rec".
        /// </summary>
        private static RecordGUIController Open(string family, RecordData record, System.Windows.Threading.Dispatcher dispatcher,
            VisionDataModel.VisionDataModel vision, CommandStateProgressWrapper exportToDb)
        {
            switch (family)
            {
                case "Commeter":
                    return new RecordGUICommeterController(record, dispatcher, "example.rec", vision, exportToDb);
                case "MSUnit":
                    return new RecordGUIMSUnitController(record, dispatcher, "example.rec", vision, exportToDb);
                case "Multilogger":
                    return new RecordGUIMultiloggerController(record, dispatcher, "example.rec", vision, exportToDb);
                case "ULogger":
                    return new RecordGUIULoggerController(record, dispatcher, "example.rec", vision, exportToDb);
                default:
                    return new RecordGUIRSLoggerController(record, dispatcher, "example.rec", vision, exportToDb);
            }
        }

        /// <summary>
        /// Builds one device with four channels: temperature and humidity (analog), door (binary)
        /// and events (special). Each analog and binary channel gets 48 hourly samples.
        /// </summary>
        private static RecordData CreateRecord()
        {
            var start = new DateTime(2026, 12, 1);
            // The bounds span 47 hours because the samples run from hour 0 to hour 47 inclusive.
            var record = new RecordData { MinDateTime = start, MaxDateTime = start.AddHours(47) };
            record.RecordInfo.Description = "Cold store, December";
            record.Devices.Add(new Device { Id = 1, Kind = 1, Description = "Example logger", SerialNumber = 1001 });
            record.Channels.Add(new Channel { Id = 1, DeviceId = 1, Type = ChannelType.Analog, Description = "Temperature", QuantityUnit = "°C", QuantityDecs = 1, ExistAlarms = true });
            record.Channels.Add(new Channel { Id = 2, DeviceId = 1, Type = ChannelType.Analog, Description = "Humidity", QuantityUnit = "%RH" });
            record.Channels.Add(new Channel { Id = 3, DeviceId = 1, Type = ChannelType.Binary, Description = "Door", StateHTitle = "Open", StateLTitle = "Closed" });
            record.Channels.Add(new Channel { Id = 4, DeviceId = 1, Type = ChannelType.Special, Description = "Events" });

            for (int hour = 0; hour < 48; hour++)
            {
                var time = start.AddHours(hour);
                // The temperature swings between 1 and 7 around 4. At hour 6 it is 4 + 3·sin(1.5)
                // ≈ 6.99, which sets Alarm1 because that exceeds 6.5.
                var temperature = (float)(4 + 3 * Math.Sin(hour / 4.0));
                record.Samples.Add(new AnalogSample { ChannelId = 1, DateTime = time, Value = temperature, State = FloatStateEnum.FS_Good, Alarm1 = temperature > 6.5 });
                // Humidity steps from 60 to 69 and restarts every 10 hours.
                record.Samples.Add(new AnalogSample { ChannelId = 2, DateTime = time, Value = 60 + hour % 10, State = FloatStateEnum.FS_Good });
                // The door is true for the first two hours of every twelve, that is hours 0, 1,
                // 12, 13, 24, 25, 36 and 37.
                record.Samples.Add(new BinarySample { ChannelId = 3, DateTime = time, State = hour % 12 < 2 });
            }

            // A single interrupt event sits on the special channel at hour 30, with identical
            // before and after times.
            record.Samples.Add(new InterruptSample { ChannelId = 4, DateTime = start.AddHours(30), DateTimeAfter = start.AddHours(30), Interrupt = true, Cause = InterruptCause.Analog });
            return record;
        }
    }
}
