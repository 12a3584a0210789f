// Stand-in for Melvitia.Turtle.ControlLibrary: the Y labels of binary channels, which the graph puts at 2k (false) and
// 2k + 1 (true) for the k-th channel added.
namespace Melvitia.Turtle.ControlLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Abt.Controls.SciChart.Visuals.Axes;

    public enum BinarStateType
    {
        trueState,
        falseState
    }

    public class BinarLabelProvider : NumericLabelProvider
    {
        #region Field

        private readonly List<string> trueTitles = new List<string>();
        private readonly List<string> falseTitles = new List<string>();

        #endregion

        #region Methods

        public void AddBinarStates(string trueTitle, string falseTitle)
        {
            this.trueTitles.Add(trueTitle);
            this.falseTitles.Add(falseTitle);
        }

        public override string FormatLabel(IComparable dataValue)
        {
            double level = dataValue == null
                ? double.NaN
                : Math.Round(Convert.ToDouble(dataValue, CultureInfo.InvariantCulture), MidpointRounding.AwayFromZero);
            if (!(level >= 0 && level < 2 * this.trueTitles.Count))
            {
                return string.Empty;
            }

            int index = (int)level;
            return index % 2 == 1 ? this.trueTitles[index / 2] : this.falseTitles[index / 2];
        }

        #endregion
    }
}
