/*
 * Drives FilterViewModel against an RSLogger model built from TestRecord and checks the table left
 * in FilteredRecordData. The constructor wires the view model's ApplyFilterDel to the model's
 * ApplyFilter followed by setting an event, so each test changes the filter, calls ApplyFilter and
 * waits on that event before reading the table. The last test replaces the delegate with one that
 * throws and installs its own synchronization context to check the view model's flags after the
 * failure.
 */
namespace Melvitia.Record.RecordGUI.Tests
{
    using System;
    using System.Linq;
    using System.Threading;

    using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
    using Melvitia.Record.RecordGUI.Models.RSLogger;
    using Melvitia.Record.RecordGUI.ViewModels;
    using Melvitia.VisionDataModel;
    using Xunit;

    public class FilterTests
    {
        private readonly RecordRSLoggerModel model = new RecordRSLoggerModel(TestRecord.Create(), "record.rec", new VisionDataModel());

        private readonly FilterViewModel filter;

        /// <summary>
        /// An AutoResetEvent is consumed by each successful wait, so a second ApplyAndGetTimes in
        /// the same test waits for a new filter run instead of returning at once.
        /// </summary>
        private readonly AutoResetEvent filtered = new AutoResetEvent(false);

        public FilterTests()
        {
            this.filter = new FilterViewModel(this.model);
            this.filter.ApplyFilterDel = f =>
            {
                this.model.ApplyFilter(f);
                this.filtered.Set();
            };
        }

        private DateTime[] ApplyAndGetTimes(Action change)
        {
            change();
            // Fails the test rather than hanging if the delegate is not called within ten seconds.
            Assert.True(this.filtered.WaitOne(TimeSpan.FromSeconds(10)));
            // Column 0 is cast to DateTimeCell in every row, so the result is the row times in
            // table order.
            return this.model.FilteredRecordData.Data.Select(row => ((DateTimeCell)row[0]).DateTime).ToArray();
        }

        [Fact]
        public void DateRangeKeepsTheRowsInsideAndClearFilterRestoresTheTable()
        {
            var times = this.ApplyAndGetTimes(() =>
            {
                this.filter.StartTime = TestRecord.At(1).TimeOfDay;
                this.filter.EndTime = TestRecord.At(3).TimeOfDay;
                this.filter.ApplyFilter();
            });

            // Start and end are given as times of day, and the expected rows show both ends are
            // kept.
            Assert.Equal(new[] { TestRecord.At(1), TestRecord.At(2), TestRecord.At(3) }, times);
            Assert.Equal(TestRecord.At(1), this.model.FilteredRecordData.MinDateTime);
            // Column 3 is Door; the row at At(1) shows Closed, the state from At(0), though the
            // door has no sample at At(1).
            Assert.Equal(new[] { "Closed", "Open", "Open" }, this.model.FilteredRecordData.Data.Select(row => row[3].ToString()));

            times = this.ApplyAndGetTimes(() => this.filter.ClearFilter());

            Assert.Equal(6, times.Length);
            Assert.Equal(this.model.PreparedRecordData.CountColumns, this.model.FilteredRecordData.CountColumns);
        }

        [Fact]
        public void ChannelLeftOutIsNotInTheFilteredTable()
        {
            var times = this.ApplyAndGetTimes(() =>
            {
                this.filter.Channels.Single(c => c.Channel.Description == "Humidity").IsSelected = false;
                this.filter.ApplyFilter();
            });

            Assert.Equal(6, times.Length);
            // The Humidity column is gone and the other four keep their order.
            Assert.Equal(new[] { "Date and time", "Temperature [°C]", "Door", "Events" }, this.model.FilteredRecordData.Header.Device.Columns.Select(c => c.ToString()));
            Assert.All(this.model.FilteredRecordData.Data, row => Assert.Equal(4, row.Length));
        }

        [Fact]
        public void AlarmChangeKeepsTheFirstRowTheAlarmChangesAndTheInterrupts()
        {
            var times = this.ApplyAndGetTimes(() =>
            {
                this.filter.Alarms.IsAlarmChanged = true;
                this.filter.ApplyFilter();
            });

            // Kept are the first row, At(2) where the Temperature alarm comes on, At(3) where it
            // is off again, and At(4) with the interrupt; At(1) and At(5) are dropped.
            Assert.Equal(new[] { TestRecord.At(0), TestRecord.At(2), TestRecord.At(3), TestRecord.At(4) }, times);
        }

        [Fact]
        public void FailedFilterLeavesApplyEnabled()
        {
            // Runs each posted callback at once on the posting thread and then raises Ran, so the
            // test can wait for a post to this context.
            var completed = new RunPostedContext();
            var previous = SynchronizationContext.Current;
            this.filter.ApplyFilterDel = f => { throw new InvalidOperationException(); };
            this.filter.StartTime = TestRecord.At(1).TimeOfDay;

            // Current only during the ApplyFilter call, then the previous context is restored for
            // the rest of the test.
            SynchronizationContext.SetSynchronizationContext(completed);
            this.filter.ApplyFilter();
            SynchronizationContext.SetSynchronizationContext(previous);

            Assert.True(completed.Ran.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.False(this.filter.IsFiltering);
            Assert.True(this.filter.IsEnabledApplyFilter);
        }

        private sealed class RunPostedContext : SynchronizationContext
        {
            public readonly ManualResetEvent Ran = new ManualResetEvent(false);

            public override void Post(SendOrPostCallback d, object state)
            {
                d(state);
                this.Ran.Set();
            }
        }
    }
}
