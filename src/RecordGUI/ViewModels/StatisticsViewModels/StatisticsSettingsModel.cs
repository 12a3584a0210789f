namespace Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels
{
    /// <summary>
    /// Settings for the MKT statistic: fixed physical constants plus the user-adjustable activation
    /// energy and input unit.
    /// </summary>
    public class StatisticsSettingsModel
    {
        #region Fields

        /// <summary>
        /// Added to a Celsius value to get kelvin; for example, 25 °C is 298.15 K.
        /// </summary>
        private const double C_CELSIUS_TO_KELVIN_SHIFT = 273.15;
        /// <summary>
        /// Expressed in kJ per mol per kelvin to match MKTActivationEnergy in kJ per mol, so their
        /// ratio is in kelvin: 83 / 0.0083144 ≈ 9983 K.
        /// </summary>
        private const double MKT_GAS_CONSTANT = 0.0083144;
        #endregion

        #region Props

        public double CelsiusToKelvinShift 
        { 
            get
            {
                return C_CELSIUS_TO_KELVIN_SHIFT;
            }
        }

        public double MKTGasConstant
        {
            get
            {
                return MKT_GAS_CONSTANT;
            }
        }
        
        public double MKTActivationEnergy { get; set; }

        public bool MKTMeasInFahrenheit { get; set; }
        #endregion

        #region Constructors

        public StatisticsSettingsModel()
        {
            // By default, activation energy is 83 kJ per mol and temperatures are taken as
            // Celsius.
            this.MKTActivationEnergy = 83.0d;
            this.MKTMeasInFahrenheit = false;
        }

        /// <summary>
        /// Statistics settings constructor
        /// </summary>
        /// <param name="MKTActivationEnergy"> Given activation energy is in kJ mol^-1</param>
        /// <param name="MKTMeasInFahrenheit"> Mark is MKT is measured in Fahrenheit
        ///                                    If true -> temperature is measured in Fahrenheit, then result in Fahrenheit
        ///                                    If false -> temperature is measured in Celsius, then result in Celsius</param>
        public StatisticsSettingsModel(
            double MKTActivationEnergy,
            bool MKTMeasInFahrenheit)
        {
            this.MKTActivationEnergy = MKTActivationEnergy;
            
            this.MKTMeasInFahrenheit = MKTMeasInFahrenheit;
        }
        #endregion
    }
}
