/*
 * Checks the shared X range of the channel-by-channel graph settings: a zoom to a time span with a
 * margin, then a return to the whole record.
 */
namespace Melvitia.Record.RecordGUI.Tests
{
    using Abt.Controls.SciChart;
    using Melvitia.Record.RecordGUI.Models.GraphModels;
    using Melvitia.VisionDataModel;
    using Xunit;

    public class GraphSettingsTests
    {
        [Fact]
        public void SharedXRangeZoomsWithAnOffsetAndBackToTheWholeRecord()
        {
            var axes = new GraphSettingsModel(new VisionDataModel()).GraphChanByChanSetting.AxesXSettings;
            axes.InitializeSharedXRange(TestRecord.At(0), TestRecord.At(5));

            axes.SetSharedXRange(TestRecord.At(1), TestRecord.At(3), 10);
            var zoomed = (DateRange)axes.SharedXRange;
            // From At(1) to At(3) is 20 minutes; the expected 2-minute margin on each side is 10
            // percent of that, with 10 as the third argument.
            Assert.Equal(TestRecord.At(1).AddMinutes(-2), zoomed.Min);
            Assert.Equal(TestRecord.At(3).AddMinutes(2), zoomed.Max);

            axes.AutoSharedXRange();
            var whole = (DateRange)axes.SharedXRange;
            Assert.Equal(TestRecord.At(0), whole.Min);
            Assert.Equal(TestRecord.At(5), whole.Max);
        }
    }
}
