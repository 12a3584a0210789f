/*
 * Holds the axis settings for the all-in-one graph's settings dialog and decides which axes to
 * show from the chart mode; its OK command calls a delegate that the owner sets.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Settings
{
    using System;

    using Melvitia.GUICompoment.MVVMCommon;
    using Models.GraphModels;

    public class AllInOneGraphSettingsViewModel : ViewModelBase
    {
        #region Props

        public GraphSettingsItemVM AxesSettings { get; private set; }

        public bool IsAnalogAxisVisible { get; private set; }

        public bool IsBinarAxisVisible { get; private set; }

        public Action OkCommandDelegate { get; set; }

        #endregion

        #region Commands

        public RelayCommand OkCommand { get; private set; }

        #endregion

        #region Constructor

        public AllInOneGraphSettingsViewModel(GraphSettingsModel aGraphSettingsData, VisualChartMode aChartMode)
        {
            this.AxesSettings = new GraphSettingsItemVM(aGraphSettingsData);
            // OnlyBinar hides the analog axis and OnlyAnalog hides the binary one; any other mode
            // shows both.
            this.IsAnalogAxisVisible = aChartMode != VisualChartMode.OnlyBinar;
            this.IsBinarAxisVisible = aChartMode != VisualChartMode.OnlyAnalog;

            // OkCommandDelegate is read when the command runs, so it can be assigned after
            // construction; while it is null, OK does nothing.
            this.OkCommand = new RelayCommand(o =>
            {
                if (this.OkCommandDelegate != null)
                {
                    this.OkCommandDelegate();
                }
            });
        }

        #endregion
    }
}
