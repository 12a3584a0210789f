/*
 * Record model for Multiloggers. It keeps the RSLogger data preparation and overrides only the
 * licence check: the full version needs Multilogger data to exist with a full licence, and is
 * false when that data is missing.
 */
namespace Melvitia.Record.RecordGUI.Models.Multilogger
{
    using Melvitia.RecordCodecs;
    using RSLogger;

    public class RecordMultiloggerModel : RecordRSLoggerModel
    {
        public override bool IsFullVersion
        {
            get { return this.VisionData.MultiloggerData != null && this.VisionData.MultiloggerData.IsFullLicence; }
        }

        public RecordMultiloggerModel(RecordData aRecordData, string aSourceFileName, VisionDataModel.VisionDataModel aVisionData)
            : base(aRecordData, aSourceFileName, aVisionData)
        {
        }
    }
}
