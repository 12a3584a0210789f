/*
 * Bundles what a chart series needs for binding: a SciChart data series, the AlarmPaletteProvider
 * used with it, and, for binary signals, a flag plus the texts for the true and false states. Each
 * setter raises a change notice only when the value really changes, so assigning the same series
 * again does not refresh the view. Both constructors write the fields directly and raise no
 * notices.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
	using Abt.Controls.SciChart.Model.DataSeries;

	using Melvitia.GUICompoment.MVVMCommon;
    using Melvitia.Turtle.ControlLibrary;

    /// <summary>
    /// class that holds shared series data and presents data for graph item
    /// </summary>
    public class SharedSeriesDataItem : ViewModelBase
    {
        #region FieldPrivate
        
        /// <summary>
        /// Null until set; the parameterless constructor leaves both the series and the palette
        /// provider unset.
        /// </summary>
        private IDataSeries data;
	    private AlarmPaletteProvider alarmProvider;

        /// <summary>
        /// Comes from the third constructor argument; the two state descriptions stay empty until
        /// assigned through their setters.
        /// </summary>
        private bool isBinar;

        private string binarStateTrueDescription;
        private string binarStateFalseDescription;

	    #endregion //[FieldPrivate]
        
        #region PropertyPublic

        public IDataSeries Data 
        { 
            get { return this.data;} 
            set
            {
                // Compares references, so the same series object is ignored while a different
                // object with equal content still raises a notice.
                if (this.data == value) return;
	            this.data = value;
	            this.OnPropertyChanged("Data");
            } 
        }

	    public AlarmPaletteProvider AlarmProvider
	    {
		    get { return this.alarmProvider; }
		    set
		    {
		        if (this.alarmProvider == value) return;
			    this.alarmProvider = value;
			    this.OnPropertyChanged("AlarmProvider");
		    }
	    }

        public bool IsBinar
        {
            get { return isBinar; }
            set
            {
                if (isBinar == value) return;
                isBinar = value;
                OnPropertyChanged("IsBinar");
            }
        }

        public string BinarStateTrueDescription
        {
            get { return binarStateTrueDescription; }
            set
            {
                // Uses string equality, so assigning an identical text raises no notice.
                if (binarStateTrueDescription == value) return;
                binarStateTrueDescription = value;
                OnPropertyChanged("BinarStateTrueDescription");
            }
        }

        public string BinarStateFalseDescription
        {
            get { return binarStateFalseDescription; }
            set
            {
                if (binarStateFalseDescription == value) return;
                binarStateFalseDescription = value;
                OnPropertyChanged("BinarStateFalseDescription");
            }
        }
	    #endregion //[PropertyPublic]

        #region PublicMethodPublic
        
        public SharedSeriesDataItem()
        {
            this.data = null;
	        this.alarmProvider = null;

            this.binarStateTrueDescription = "";
            this.binarStateFalseDescription = "";
            this.isBinar = false;
        }

        public SharedSeriesDataItem(IDataSeries aData, AlarmPaletteProvider aAlarmProvider, bool aIsBinar)
        {
            this.data = aData;
            this.alarmProvider = aAlarmProvider;

            this.binarStateTrueDescription = "";
            this.binarStateFalseDescription = "";
            this.isBinar = aIsBinar;
        } 

        #endregion //[PublicMethodPublic]
    }
}
