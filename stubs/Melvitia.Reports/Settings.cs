// Stand-in for Melvitia.Reports.Settings: how a report shows alarms and states, and its printer and paper.
namespace Melvitia.Reports.Settings
{
    public enum PresentationAlarms
    {
        ColorOnWhite
    }

    public enum PresentationStates
    {
        ColorOnWhiteWithName
    }

    public class AlarmsConfig
    {
        #region Props

        public bool Enabled { get; set; }

        public bool EnabledHeaderTitles { get; set; }

        public PresentationAlarms Presentation { get; set; }

        #endregion
    }

    public class StatesConfig
    {
        #region Props

        public PresentationStates Presentation { get; set; }

        #endregion
    }

    public class PrintSetup
    {
        #region Props

        public string Printer { get; set; }

        public int Copies { get; set; } = 1;

        #endregion
    }

    public class PagesSetup
    {
        #region Props

        public float PaperWidth { get; set; } = 210;

        public float PaperHeight { get; set; } = 297;

        public bool Landscape { get; set; }

        #endregion
    }
}
