/*
 * Exposes the all-in-one graph's primary and secondary Y axis range modes as two bool properties
 * for binding. Reading gives true only when the mode is AutoRange.Always, so Never and Once both
 * read false. Writing true stores Always and false stores Never, through the shared
 * IsRangeAutoSetter, and then raises the change notification.
 */
#region Using Directives

using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Record.RecordGUI.Models.GraphModels;
using System;

#endregion //Using Directives

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Settings
{
    public class GraphSettingsItemVM : ViewModelBase
    {
        #region Public properties

        #region axis settings

        public bool IsRangeAuto
        {
            get { return GraphSettingsData.GraphAllInOneSettings.AxisYSettings.RangeMode.Equals(AutoRange.Always); }
            set
            {
                // The mode is written on the settings model itself, so any view bound to the same
                // GraphSettingsModel sees the new mode.
                IsRangeAutoSetter(GraphSettingsData.GraphAllInOneSettings.AxisYSettings, value);
                OnPropertyChanged("IsRangeAuto");
            }
        }

        public bool IsRange2Auto
        {
            get { return GraphSettingsData.GraphAllInOneSettings.AxisY2Settings.RangeMode.Equals(AutoRange.Always); }
            set
            {
                IsRangeAutoSetter(GraphSettingsData.GraphAllInOneSettings.AxisY2Settings, value);
                OnPropertyChanged("IsRange2Auto");
            }
        }

        #endregion //axis settings

        /// <summary>
        /// Class for store a graph appearance (backgroundColor, gridVisible,...)
        /// </summary>
        public GraphSettingsModel GraphSettingsData
        {
            get;
            private set;
        }

        #endregion //Public properties

        #region Constructor, Destructor

        public GraphSettingsItemVM(GraphSettingsModel aGraphSettingsData)
        {
            GraphSettingsData = aGraphSettingsData;
        }// konstruktor

        #endregion //Constructor, Destructor

        #region Methods

        #region axis settings

        /// <summary>
        /// Maps the bool onto the two range modes used here; Once is never written by this method.
        /// </summary>
        private void IsRangeAutoSetter(AxisYSettingsModel aAxisSM, bool aValue)
        {
            if (aValue)
                aAxisSM.RangeMode = AutoRange.Always;
            else
                aAxisSM.RangeMode = AutoRange.Never;
        }

        #endregion //axis settings
        #endregion //Methods
    }
}
