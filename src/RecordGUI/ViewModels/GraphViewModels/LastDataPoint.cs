/*
 * Holds one time and value pair that Update overwrites in place; the parameterless constructor
 * starts it at DateTime.MinValue and NaN.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
    using System;

    public class LastDataPoint
    {
        public DateTime Time { get; set; }
        public double Value { get; set; }

        public LastDataPoint()
        {
            Time = DateTime.MinValue;
            Value = double.NaN;
        }

        public LastDataPoint(DateTime t, double v)
        {
            Time = t;
            Value = v;
        }

        public void Update(DateTime t, double v)
        {
            Time = t;
            Value = v;
        }
    }
}
