/*
 * Record model for MS units. It reuses all the RSLogger preparation and changes only the licence
 * rule: the full version needs MS unit data to be present with a full licence, and is false when
 * that data is missing.
 */
namespace Melvitia.Record.RecordGUI.Models.MSUnit
{
    using Melvitia.RecordCodecs;
    using RSLogger;

    public class RecordMSUnitModel : RecordRSLoggerModel
    {
        public override bool IsFullVersion
        {
            get { return this.VisionData.MSUnitData != null && this.VisionData.MSUnitData.IsFullLicence; }
        }

        public RecordMSUnitModel(RecordData aRecordData, string aSourceFileName, VisionDataModel.VisionDataModel aVisionData)
            : base(aRecordData, aSourceFileName, aVisionData)
        {
        }
    }
}
