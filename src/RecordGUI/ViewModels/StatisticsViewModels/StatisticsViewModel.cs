/*
 * Computes per-channel statistics for the filtered record. Each analog channel gets the minimum,
 * maximum, mean, standard deviation and mean kinetic temperature of its good samples, and each
 * binary channel gets how long and how often it was true, false or interrupted. Load walks the
 * header columns, computes each channel on the calling thread, and queues the results onto the
 * dispatcher, which is the only place the two collections are changed. StatisticsSettingsModel
 * supplies the activation energy and the unit for the kinetic temperature; the settings view model
 * replaces it and calls Load again.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Threading;

    using GUICompoment.MVVMCommon;
    using Models;
    using Turtle.ControlLibrary.EventHandlers;
    using RecordDataTypes;
    using RecordDataTypes.DataGridModels;
    using RecordDataTypes.DataGridModels.Columns;
    using RecordDataTypes.DataGridModels.Samples;
    using ViewModels.StatisticsViewModels;
    using Views.StatisticsViews;
    using Melvitia.Utils;

    public class StatisticsViewModel : ViewModelBase, IDisposable
    {
        #region Field

        /// <summary>
        /// Every change to the two observable collections is queued here, so it runs on the
        /// dispatcher's thread even when Load is called from another thread.
        /// </summary>
        private Dispatcher mainDispatcher;

        private ObservableCollection<AnalogStatisticsChannel> analogChannels;

        private ObservableCollection<BinaryStatisticsChannel> binaryChannels;

        private bool isSettingsVisible;

        #endregion

        #region Properties

        public RecordModel RecordData { get; private set; }

        public FilterViewModel FilterViewModel { get; protected set; }

        public StatisticsSettingsModel StatisticsSettingsModel { get; set; }

        public StatisticsSettingsView SettingsPanel { get; private set; }

        public event BoolChangeEventHandler ChangeIsSettingsVisibleEvent;

        /// <summary>
        /// The event fires only on an actual change, after the property notice, and carries the new
        /// value.
        /// </summary>
        public bool IsSettingsVisible
        {
            get
            {
                return this.isSettingsVisible;
            }
            set
            {
                if (this.isSettingsVisible != value)
                {
                    this.isSettingsVisible = value;
                    this.OnPropertyChanged("IsSettingsVisible");

                    if (this.ChangeIsSettingsVisibleEvent != null)
                    {
                        this.ChangeIsSettingsVisibleEvent(this, new BoolChangeEventArgs(value));
                    }
                }
            }
        }

        public ObservableCollection<AnalogStatisticsChannel> AnalogChannels
        {
            get
            {
                return this.analogChannels;
            }
        }

        public ObservableCollection<BinaryStatisticsChannel> BinaryChannels
        {
            get
            {
                return this.binaryChannels;
            }
        }

        public bool IsAnalog { get; protected set; }

        public bool IsBinary { get; protected set; }

        #endregion

        #region Constructors

        public StatisticsViewModel(RecordModel aRecordData,  FilterViewModel filterViewModel, Dispatcher mainDispatcher)
            : base()
        {
            this.mainDispatcher = mainDispatcher;
            this.RecordData = aRecordData;

            this.StatisticsSettingsModel = new StatisticsSettingsModel();
            
            var settingsViewModel = new StatisticsSettingsViewModel(this);
            // The panel and the collections are created on the dispatcher thread. Load, called
            // below, queues its Clear on the same dispatcher at the same default priority, so that
            // Clear runs after this block and finds the collections already created.
            this.mainDispatcher.BeginInvoke(new Action(() =>
                {
                    this.SettingsPanel = new StatisticsSettingsView();
                    this.SettingsPanel.DataContext = settingsViewModel;

                    this.analogChannels = new ObservableCollection<AnalogStatisticsChannel>();
                    this.binaryChannels = new ObservableCollection<BinaryStatisticsChannel>();
                }));

            // The field already starts false, so this raises neither a notice nor the event.
            this.IsSettingsVisible = false;

            this.FilterViewModel = filterViewModel;

            this.Load();
        }

        #endregion

        #region Methods

        public void Load()
        {
            // Only the Clear and Add calls are queued; the column scan and all computation run on
            // the caller's thread, and the property notices at the end are raised as soon as the
            // scan finishes.
            this.mainDispatcher.BeginInvoke(new Action(() =>
                {
                    this.analogChannels.Clear();
                    this.binaryChannels.Clear();
                }));

            var recordData = this.RecordData.FilteredRecordData;


            Header header = recordData.Header;
            int headerCountColumns = header.CountColumns;

            // Reset on every call so the flags reflect only the current filtered record.
            this.IsAnalog = this.IsBinary = false;

            for (int columnIndex = 0; columnIndex < headerCountColumns; columnIndex++)
            {
                // Only Channel columns count: the timestamp column and other column types are
                // skipped, and a channel that is neither analog nor binary adds nothing.
                if (header.Device.Columns[columnIndex] is Channel)
                {
                    // Channel
                    if (header.Device.Columns[columnIndex] is AnalogChannel)
                    {
                        // Analog channel
                        AnalogStatisticsChannel analogChannel = ComputeAnalogChannel(columnIndex, this.RecordData.FilteredRecordData);
                        this.mainDispatcher.BeginInvoke(new Action(() =>
                            {
                                this.analogChannels.Add(analogChannel);
                            }));

                        this.IsAnalog = true;
                    }
                    else if (header.Device.Columns[columnIndex] is BinaryChannel)
                    {
                        BinaryStatisticsChannel binaryChannel = ComputeBinaryChannel(columnIndex, this.RecordData.FilteredRecordData);
                        this.mainDispatcher.BeginInvoke(new Action(() =>
                            {
                                this.binaryChannels.Add(binaryChannel);
                            }));

                        this.IsBinary = true;
                    }
                }
            }

            this.OnPropertyChanged("AnalogChannels");
            this.OnPropertyChanged("BinaryChannels");

            this.OnPropertyChanged("IsAnalog");
            this.OnPropertyChanged("IsBinary");
        }

        /// <summary>
        /// Each gap between two consecutive binary samples is credited to the state of the earlier
        /// sample, or to the interrupt total when the later sample is interrupted. Counters count
        /// entries into a state: the first sample counts once, and after that only a change of
        /// state counts. Example: true at 0 s, true at 10 s, false at 20 s and false at 30 s give
        /// 20 s true, 10 s false, and one entry each into true and false.
        /// </summary>
        private BinaryStatisticsChannel ComputeBinaryChannel(int colIdx, CommonModel recordDataViewModel)
        {
            BinaryChannel channel = recordDataViewModel.Header.Device.Columns[colIdx] as BinaryChannel;

            bool IsOldStateTrue = false;
            bool IsFirstStep = true;
            DateTime lastTime = DateTime.MinValue;

            TimeSpan trueLength = TimeSpan.Zero;
            TimeSpan falseLength = TimeSpan.Zero;
            TimeSpan interruptLength = TimeSpan.Zero;

            ushort trueStatesCounter = 0;
            ushort falseStatesCounter = 0;
            ushort interruptStatesCounter = 0;

            foreach (var samples in recordDataViewModel.Data)
            {
                // Rows shorter than the column index are skipped, as are cells that are null or
                // not binary.
                if (colIdx >= samples.Count())
                {
                    // Skip column..
                    continue;
                }

                Sample sample = samples[colIdx] as Sample;
                if (sample == null || !(sample is BinarySample))
                {
                    // Data is null or sample doesn't belong to binary channel
                    continue;
                }

                // The row's time is read from its first cell as a DateTimeCell.
                DateTime actualTime = (samples[0] as DateTimeCell).DateTime;
                BinarySample actualValue = sample as BinarySample;

                if (IsFirstStep)
                {
                    if (actualValue.State)
                    {
                        trueStatesCounter++;
                    }
                    else
                    {
                        falseStatesCounter++;
                    }
                }
                else
                {
                    // An interrupted sample counts no state change, but its State still becomes
                    // the old state for the next comparison.
                    if (actualValue.Interrupt)
                    {
                        interruptLength = interruptLength.Add(actualTime - lastTime);
                        interruptStatesCounter++;
                    }
                    else
                    {
                        if (IsOldStateTrue)
                        {
                            trueLength = trueLength.Add(actualTime - lastTime);
                        }
                        else
                        {
                            falseLength = falseLength.Add(actualTime - lastTime);
                        }

                        if (actualValue.State != IsOldStateTrue)
                        {
                            if (actualValue.State)
                            {
                                trueStatesCounter++;
                            }
                            else
                            {
                                falseStatesCounter++;
                            }
                        }
                    }
                }

                // Skipped rows never reach this point, so the next gap spans them.
                lastTime = actualTime;
                IsOldStateTrue = actualValue.State;
                IsFirstStep = false;
            }

            return new BinaryStatisticsChannel(
                String.Format("{0} {1}", channel.Description, channel.SignalName),
                channel.StateHTitle,
                channel.StateLTitle,
                trueLength,
                falseLength,
                interruptLength,
                trueStatesCounter,
                falseStatesCounter,
                interruptStatesCounter);
        }

        /// <summary>
        /// Good samples feed a running minimum, maximum, mean, sum of squares and
        /// kinetic-temperature mean; samples in any other state only set containsBadSamples. The
        /// time checks detect a sampling period that is not constant, and the flag first stays true
        /// when no good sample was seen.
        /// </summary>
        private AnalogStatisticsChannel ComputeAnalogChannel(int colIdx, CommonModel recordDataViewModel)
        {
            AnalogChannel analogChannel = recordDataViewModel.Header.Device.Columns[colIdx] as AnalogChannel;

            uint samplesCounter = 0;
            uint goodSamplesCounter = 0;

            // Starting at the extremes lets the first good sample replace both; with no good
            // samples they are returned unchanged.
            double minimum = double.MaxValue;
            double maximum = double.MinValue;

            double average = 0.0;
            double MKT = 0.0; //MeanKineticTemperature
            double std = 0.0;

            Boolean containsBadSamples = false;
            Boolean first = true;

            DateTime lastTime = DateTime.MinValue;
            TimeSpan periodLength = TimeSpan.MinValue;

            bool oldPeriodIsStart = false;
            bool firstStep = true;
            bool firstPeriodStep = true;

            foreach (var samples in recordDataViewModel.Data)
            {
                if (colIdx >= samples.Count())
                {
                    // Skip column..
                    continue;
                }

                Sample sample = samples[colIdx] as Sample;
                if (sample == null || !(sample is AnalogSample))
                {
                    // Data is null or sample doesn't belong to analog channel
                    continue;
                }

                // From the third sample on, the gap to the previous sample is compared with the
                // gap before it. Example: times 0, 10, 20 and 35 s give gaps of 10, 10 and 15, so
                // the flag turns true at 35 s, and after that no more times are read.
                if (!oldPeriodIsStart)
                {
                    DateTime actualDate = (samples[0] as DateTimeCell).DateTime;

                    if (!firstStep)
                    {
                        TimeSpan actualPeriodLength = actualDate - lastTime;

                        if (!firstPeriodStep)
                        {
                            oldPeriodIsStart = periodLength.TotalSeconds != actualPeriodLength.TotalSeconds;
                        }

                        periodLength = actualPeriodLength;
                        firstPeriodStep = false;
                    }

                    lastTime = actualDate;

                    firstStep = false;
                }

                var analogValue = sample as AnalogSample;
                // Counts every sample of this channel, good or not.
                samplesCounter++;

                // If it is good, compute statistics
                if (analogValue.Value.State == Utils.ConvertUtils.FloatStateEnum.FS_Good)
                {
                    goodSamplesCounter++;
                    first = false;

                    if (analogValue.Value.Value < minimum)
                    {
                        minimum = analogValue.Value.Value;
                    }
                    if (analogValue.Value.Value > maximum)
                    {
                        maximum = analogValue.Value.Value;
                    }

                    // Running mean, mean += (x - mean) / n, so no large total is summed: values 2,
                    // 4 and 9 give 2, then 3, then 5.
                    average = ((analogValue.Value.Value - average) / goodSamplesCounter) + average;

                    // MKT holds the running mean of exp(-E/(R*T)) and std holds the sum of
                    // squares. After the loop, std becomes sqrt(sum/n - mean^2); for example,
                    // values 2 and 4 give sqrt(20/2 - 9) = 1. With no good samples that division
                    // is 0/0 and std is NaN.
                    this.ComputeMKT(analogValue.Value.Value, goodSamplesCounter, ref MKT);
                    this.ComputeStd(analogValue.Value.Value, goodSamplesCounter, ref std);
                }
                else if (!containsBadSamples)
                {
                    // One or more bad samples -> flag "Contains bad samples" is setting
                    containsBadSamples = true;
                }
            }

            // Compute std & MKT
            std = Math.Pow((std / goodSamplesCounter) - Math.Pow(average, 2), 0.5);
            // Inverts the mean with T = (E/R) / -ln(mean), in kelvin. With the default E = 83 and
            // R = 0.0083144, E/R is about 9983 K; if every sample is 298.15 K, the mean is
            // exp(-9983/298.15) and the formula returns 298.15 K, which becomes 25 °C after the
            // shift below.
            MKT = -1 * this.StatisticsSettingsModel.MKTActivationEnergy / this.StatisticsSettingsModel.MKTGasConstant / Math.Log(MKT);

            if (this.StatisticsSettingsModel.MKTMeasInFahrenheit)
            {
                // The result is converted back to the unit the samples were read in, Celsius or
                // Fahrenheit.
                MKT = ConvertTemp.ConvertCelsiusToFahrenheit(MKT - this.StatisticsSettingsModel.CelsiusToKelvinShift);
            }
            else
            {
                MKT -= this.StatisticsSettingsModel.CelsiusToKelvinShift;
            }

            return new AnalogStatisticsChannel(
                String.Format("{0} {1} {2}", analogChannel.Description, analogChannel.QuantityName, analogChannel.QuantityUnit),
                analogChannel.QuantityDecs,
                containsBadSamples,
                first,
                oldPeriodIsStart,
                goodSamplesCounter,
                minimum, 
                maximum, 
                average, 
                MKT, 
                std);
        }

        /// <summary>
        /// Converts the sample to kelvin according to the configured unit, turns it into
        /// exp(-E/(R*T)), and folds that into the running mean passed by ref; when count is 1 the
        /// mean is set outright.
        /// </summary>
        private void ComputeMKT(float newValue, uint count, ref double mkt)
        {
            // Convert sample value to Kelvin!
            double valueKelvin;
            if (this.StatisticsSettingsModel.MKTMeasInFahrenheit)
            {
                valueKelvin = ConvertTemp.ConvertFahrenheitToCelsius(newValue) + this.StatisticsSettingsModel.CelsiusToKelvinShift;
            }
            else
            {
                valueKelvin = newValue + this.StatisticsSettingsModel.CelsiusToKelvinShift;
            }

            if (valueKelvin > 0)
            {
                valueKelvin = Math.Exp((-1 * this.StatisticsSettingsModel.MKTActivationEnergy) / (this.StatisticsSettingsModel.MKTGasConstant * valueKelvin));
            }
            else
            {
                // A reading at or below absolute zero contributes 0 rather than dividing by a zero
                // or negative temperature.
                valueKelvin = 0;
            }

            if (count == 1)
            {
                mkt = valueKelvin;
            }
            else
            {
                // (E-avg_E) /count + avg_E
                mkt = ((valueKelvin - mkt) / count) + mkt;
            }
        }

        /// <summary>
        /// Accumulates the sum of squares; when count is 1 it overwrites the starting value instead
        /// of adding to it.
        /// </summary>
        private void ComputeStd(float newValue, uint count, ref double std)
        {
            if (count == 1)
            {
                std = Math.Pow(newValue, 2);
            }
            else
            {
                std = std + Math.Pow(newValue, 2);
            }
        }

        /// <summary>
        /// Only drops references. Load must not be called afterwards, since it reads RecordData and
        /// the collections.
        /// </summary>
        public void Dispose()
        {
            this.RecordData = null;
            this.analogChannels = null;
            this.binaryChannels = null;
            this.FilterViewModel = null;
            this.StatisticsSettingsModel = null;
            this.SettingsPanel = null;
        }

        #endregion
    }
}
