/*
 * Holds fixed English interface strings as compile-time constants, so their values are built into
 * the code that uses them; FmtRecGUIRecordInterval is a format string whose {0} and {1} take the
 * interval's two ends.
 */
namespace Melvitia.Record.RecordGUI.Resources
{
    public static class StrLocal
    {
        public const string FixCSVFiles = "CSV files";

        public const string FixRecGUIChannelNameUnknown = "Unknown channel";

        public const string FixRecGUIModelEmptyDesc = "No description";

        public const string FixRecGUIReportGraphTitle = "Record graph";

        public const string FixRecGUIReportStatisticsTitle = "Record statistics";

        public const string FixRecGUIReportValuesTitle = "Record values";

        public const string FmtRecGUIRecordInterval = "Record interval: {0} - {1}";
    }
}
