/*
 * Makes the RSLogger record model report full-version status from the vision data's ULogger data:
 * it is full only when that data exists and its licence is full.
 */
namespace Melvitia.Record.RecordGUI.Models.ULogger
{
    using Melvitia.RecordCodecs;
    using RSLogger;

    public class RecordULoggerModel : RecordRSLoggerModel
    {
        public override bool IsFullVersion
        {
            get { return this.VisionData.ULoggerData != null && this.VisionData.ULoggerData.IsFullLicence; }
        }

        public RecordULoggerModel(RecordData aRecordData, string aSourceFileName, VisionDataModel.VisionDataModel aVisionData)
            : base(aRecordData, aSourceFileName, aVisionData)
        {
        }
    }
}
