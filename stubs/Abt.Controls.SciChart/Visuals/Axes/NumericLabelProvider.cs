// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the text of an axis label or cursor label for a number.
namespace Abt.Controls.SciChart.Visuals.Axes
{
    using System;
    using System.Globalization;

    public class NumericLabelProvider
    {
        /// <summary>
        /// Unlike SciChart, ignores axis TextFormatting.
        /// </summary>
        public virtual string FormatLabel(IComparable dataValue)
        {
            return Convert.ToString(dataValue, CultureInfo.CurrentCulture);
        }

        public virtual string FormatCursorLabel(IComparable dataValue)
        {
            return this.FormatLabel(dataValue);
        }
    }
}
