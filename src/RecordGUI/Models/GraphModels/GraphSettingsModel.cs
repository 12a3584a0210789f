/*
 * Groups the chart settings: a notifying title and one settings object per graph view. The
 * all-in-one view gets separate primary and secondary Y settings, its own X range and a scroll-bar
 * flag. The channel-by-channel view has only its own X range. The two X models are separate
 * instances, so changing one range leaves the other as it is.
 */
namespace Melvitia.Record.RecordGUI.Models.GraphModels
{
    using Melvitia.GUICompoment.MVVMCommon;

    public class GraphSettingsModel : ViewModelBase
    {
        #region Field

        private string title;

        #endregion

        #region Props

        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                this.OnPropertyChanged("Title");
            }
        }

        public GraphAllInOneSettingsModel GraphAllInOneSettings { get; private set; }

        public GraphChanByChanSettingsModel GraphChanByChanSetting { get; private set; }

        #endregion

        #region Constructor

        public GraphSettingsModel(VisionDataModel.VisionDataModel aVisionData)
        {
            // Both child settings are created here and cannot be replaced later, so bindings to
            // them stay valid for this object's lifetime.
            this.GraphAllInOneSettings = new GraphAllInOneSettingsModel();
            this.GraphChanByChanSetting = new GraphChanByChanSettingsModel();
        }

        #endregion
    }

    public class GraphAllInOneSettingsModel : ViewModelBase
    {
        #region Field

        private bool analogScrollBarVisible;

        #endregion

        #region Props

        /// <summary>
        /// Get-only initializers create one instance per settings object; listeners can subscribe
        /// once and keep the reference.
        /// </summary>
        public AxisYSettingsModel AxisYSettings { get; } = new AxisYSettingsModel();

        public AxisYSettingsModel AxisY2Settings { get; } = new AxisYSettingsModel();

        public AxesXSettingsModel AxesXSettings { get; } = new AxesXSettingsModel();

        /// <summary>
        /// Notifies on every assignment, even when the value does not change.
        /// </summary>
        public bool AnalogScrollBarVisible
        {
            get { return this.analogScrollBarVisible; }
            set
            {
                this.analogScrollBarVisible = value;
                this.OnPropertyChanged("AnalogScrollBarVisible");
            }
        }

        #endregion
    }

    public class GraphChanByChanSettingsModel
    {
        #region Props

        public AxesXSettingsModel AxesXSettings { get; } = new AxesXSettingsModel();

        #endregion
    }
}
