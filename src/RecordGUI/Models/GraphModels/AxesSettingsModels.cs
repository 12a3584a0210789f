/*
 * View-model state for chart axes. The X model keeps the record's full span and a shared visible
 * range that charts bind to. InitializeSharedXRange must run first, so that AutoSharedXRange has a
 * span to return to. The Y model holds only the auto-range mode, which starts at Always.
 */
namespace Melvitia.Record.RecordGUI.Models.GraphModels
{
    using System;

    using Abt.Controls.SciChart;
    using Abt.Controls.SciChart.Visuals.Axes;
    using Melvitia.GUICompoment.MVVMCommon;

    public class AxesXSettingsModel : ViewModelBase
    {
        #region Field

        private IRange fullXRange;
        private IRange sharedXRange;

        #endregion

        #region Props

        public IRange SharedXRange
        {
            get { return this.sharedXRange; }
            set
            {
                this.sharedXRange = value;
                this.OnPropertyChanged("SharedXRange");
            }
        }

        #endregion

        #region Methods

        public void InitializeSharedXRange(DateTime aMinDateTime, DateTime aMaxDateTime)
        {
            this.fullXRange = new DateRange(aMinDateTime, aMaxDateTime);
            // The full range object itself becomes the shared range, so AutoSharedXRange later
            // restores this same object.
            this.SharedXRange = this.fullXRange;
        }

        public void SetSharedXRange(DateTime aMinDateTime, DateTime aMaxDateTime)
        {
            this.SharedXRange = new DateRange(aMinDateTime, aMaxDateTime);
        }

        public void SetSharedXRange(DateTime aMinDateTime, DateTime aMaxDateTime, byte aOffSetPercent)
        {
            // The percentage is added on each side. A 48-hour span at 10 percent gives 4.8 hours
            // per side, so the range widens to 57.6 hours. Ticks are divided by 100 before
            // multiplying, so any truncation stays under one tick per percent.
            var offset = TimeSpan.FromTicks((aMaxDateTime - aMinDateTime).Ticks / 100 * aOffSetPercent);
            this.SetSharedXRange(aMinDateTime - offset, aMaxDateTime + offset);
        }

        /// <summary>
        /// Before InitializeSharedXRange has run, fullXRange is null, so this sets the shared range
        /// to null.
        /// </summary>
        public void AutoSharedXRange()
        {
            this.SharedXRange = this.fullXRange;
        }

        #endregion
    }

    public class AxisYSettingsModel : ViewModelBase
    {
        #region Field

        private AutoRange rangeMode = AutoRange.Always;

        #endregion

        #region Props

        public AutoRange RangeMode
        {
            get { return this.rangeMode; }
            set
            {
                this.rangeMode = value;
                this.OnPropertyChanged("RangeMode");
            }
        }

        #endregion
    }
}
