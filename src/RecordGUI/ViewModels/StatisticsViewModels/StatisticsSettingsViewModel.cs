/*
 * Edits statistics settings for a StatisticsViewModel through a private StatisticsSettingsModel.
 * The constructor creates that model with its defaults (activation energy 83, Celsius) rather than
 * copying the parent's current settings. Apply copies the edited values into a new model on the
 * parent, recomputes all statistics through Load, then hides the panel; Cancel only hides it and
 * leaves the parent's settings untouched.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
    using Melvitia.GUICompoment.MVVMCommon;

    public class StatisticsSettingsViewModel : ViewModelBase
    {
        #region Fields

        private StatisticsSettingsModel statisticsSettingsModel;
        private StatisticsViewModel statisticsViewModel;
        #endregion

        #region Props

        /// <summary>
        /// Reads and writes go straight to the private model; nothing reaches the parent until
        /// Apply.
        /// </summary>
        public double MKTActivationEnergy 
        {
            get
            {
                return this.statisticsSettingsModel.MKTActivationEnergy;
            }
            set
            {
                this.statisticsSettingsModel.MKTActivationEnergy = value;
                this.OnPropertyChanged("MKTActivationEnergy");
            }
        }

        public bool MKTMeasInFahrenheit
        {
            get
            {
                return this.statisticsSettingsModel.MKTMeasInFahrenheit;
            }
            set
            {
                this.statisticsSettingsModel.MKTMeasInFahrenheit = value;
                this.OnPropertyChanged("MKTMeasInFahrenheit");
            }
        }

        #endregion

        #region Constructor

        public StatisticsSettingsViewModel(StatisticsViewModel statisticsViewModel)
        {
            this.statisticsViewModel = statisticsViewModel;
            this.statisticsSettingsModel = new StatisticsSettingsModel();

            initCommands();
        }
        #endregion

        #region Commands

        public RelayCommand ApplyCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        #endregion

        #region Methods

        private void initCommands()
        {
            this.ApplyCommand = new RelayCommand(o =>
            {
                // A new model is handed over rather than the edited one, so later edits here
                // cannot change the parent's settings before the next Apply.
                this.statisticsViewModel.StatisticsSettingsModel = new StatisticsSettingsModel(this.MKTActivationEnergy, this.MKTMeasInFahrenheit);
                this.statisticsViewModel.Load();
                this.statisticsViewModel.IsSettingsVisible = false;
            });

            this.CancelCommand = new RelayCommand(o =>
            {
                this.statisticsViewModel.IsSettingsVisible = false;
            });
        }
        #endregion
    }
}
