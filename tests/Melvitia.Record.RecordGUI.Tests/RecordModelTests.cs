/*
 * Builds each device family's record model from TestRecord and checks its prepared table: column
 * names, one row per sample time, which rows are flagged as interrupts and how cells read as text.
 * The Commeter and RSLogger tests differ in the door column, which RSLogger carries forward
 * between samples while Commeter leaves it empty. A theory runs all five families and checks that
 * each reads only its own licence flag from VisionDataModel.
 */
namespace Melvitia.Record.RecordGUI.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melvitia.Record.RecordDataTypes.DataGridModels;
    using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
    using Melvitia.Record.RecordGUI.Models;
    using Melvitia.Record.RecordGUI.Models.Commeter;
    using Melvitia.Record.RecordGUI.Models.MSUnit;
    using Melvitia.Record.RecordGUI.Models.Multilogger;
    using Melvitia.Record.RecordGUI.Models.RSLogger;
    using Melvitia.Record.RecordGUI.Models.ULogger;
    using Melvitia.VisionDataModel;
    using Xunit;

    public class RecordModelTests
    {
        /// <summary>
        /// A null cell stays null rather than becoming text, so empty cells can be asserted as
        /// null.
        /// </summary>
        private static string[] Cells(object[] row)
        {
            return row.Select(cell => cell == null ? null : cell.ToString()).ToArray();
        }

        private static bool[] Interrupts(CommonModel table)
        {
            return table.Data.Select(row => ((DateTimeCell)row[0]).Interrupt).ToArray();
        }

        [Fact]
        public void CommeterTableHasARowPerTimeWithInterruptsAndWithoutTheEmptyDate()
        {
            var table = new RecordCommeterModel(TestRecord.Create(), "record.rec", new VisionDataModel()).PreparedRecordData;

            Assert.Equal(new[] { "Date and time", "Temperature [°C]", "Humidity [%RH]", "Door", "Events" }, table.Header.Device.Columns.Select(c => c.ToString()));
            // Six rows, At(0) to At(5); the extra Temperature sample TestRecord dates outside that
            // range makes no row.
            Assert.Equal(Enumerable.Range(0, 6).Select(TestRecord.At), table.Data.Select(row => ((DateTimeCell)row[0]).DateTime));
            // Rows 0 and 4 are flagged; row 4 matches the interrupt sample at At(4).
            Assert.Equal(new[] { true, false, false, false, true, false }, Interrupts(table));
            // Row 2 is At(2): Temperature with one decimal, Humidity 40 + 2 with none, door titled
            // Open, and an empty Events cell.
            Assert.Equal(new[] { "25.0", "42", "Open", null }, Cells(table.Data[2]).Skip(1));
            // No door sample at At(3), and the Commeter table leaves that cell null.
            Assert.Null(table.Data[3][3]);
            // The bad humidity sample at step 5 reads as its state name, not its value.
            Assert.Equal("Founded", table.Data[5][2].ToString());
            Assert.True(((SampleWithAlarms)table.Data[2][1]).Alarm1State);
        }

        [Fact]
        public void RSLoggerTableCarriesTheBinaryStateUntilAnInterrupt()
        {
            var table = new RecordRSLoggerModel(TestRecord.Create(), "record.rec", new VisionDataModel()).PreparedRecordData;

            // Rows without a door sample repeat the last state, except row 4, the interrupt, which
            // is null; the sample at At(5) sets Closed again.
            Assert.Equal(new[] { "Closed", "Closed", "Open", "Open", null, "Closed" }, table.Data.Select(row => row[3] == null ? null : row[3].ToString()));
            Assert.Equal(new[] { true, false, false, false, true, false }, Interrupts(table));
        }

        public static IEnumerable<object[]> Families()
        {
            yield return new object[] { (Func<VisionDataModel, RecordModel>)(v => new RecordCommeterModel(TestRecord.Create(), "r", v)), (Func<VisionDataModel, DeviceFamilyData>)(v => v.CommeterData) };
            yield return new object[] { (Func<VisionDataModel, RecordModel>)(v => new RecordMSUnitModel(TestRecord.Create(), "r", v)), (Func<VisionDataModel, DeviceFamilyData>)(v => v.MSUnitData) };
            yield return new object[] { (Func<VisionDataModel, RecordModel>)(v => new RecordMultiloggerModel(TestRecord.Create(), "r", v)), (Func<VisionDataModel, DeviceFamilyData>)(v => v.MultiloggerData) };
            yield return new object[] { (Func<VisionDataModel, RecordModel>)(v => new RecordRSLoggerModel(TestRecord.Create(), "r", v)), (Func<VisionDataModel, DeviceFamilyData>)(v => v.RSLoggerData) };
            yield return new object[] { (Func<VisionDataModel, RecordModel>)(v => new RecordULoggerModel(TestRecord.Create(), "r", v)), (Func<VisionDataModel, DeviceFamilyData>)(v => v.ULoggerData) };
        }

        [Theory]
        [MemberData(nameof(Families))]
        public void EachFamilyBuildsItsTableAndReadsOnlyItsOwnLicence(Func<VisionDataModel, RecordModel> create, Func<VisionDataModel, DeviceFamilyData> ownLicence)
        {
            var vision = new VisionDataModel();
            foreach (var family in new[] { vision.CommeterData, vision.MSUnitData, vision.MultiloggerData, vision.RSLoggerData, vision.ULoggerData })
            {
                family.IsFullLicence = true;
            }

            // All other families are licensed, so a false IsFullVersion below can come only from
            // this family's own flag.
            ownLicence(vision).IsFullLicence = false;
            var model = create(vision);

            Assert.False(model.IsFullVersion);
            Assert.Equal(6, model.PreparedRecordData.CountRows);
            // With no filter applied, the filtered table is the prepared instance itself.
            Assert.Same(model.PreparedRecordData, model.FilteredRecordData);

            // The flag changes after construction and IsFullVersion is expected to follow it.
            ownLicence(vision).IsFullLicence = true;
            Assert.True(model.IsFullVersion);
        }
    }
}
