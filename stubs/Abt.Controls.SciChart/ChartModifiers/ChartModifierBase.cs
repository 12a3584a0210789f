// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): a mouse modifier of a chart surface.
namespace Abt.Controls.SciChart.ChartModifiers
{
    using System;
    using System.Windows;

    public enum ExecuteOn
    {
        MouseLeftButton,
        MouseDoubleClick
    }

    public abstract class ChartModifierBase
    {
        #region Props

        public ExecuteOn ExecuteOn { get; set; }

        public object DataContext { get; set; }

        #endregion

        #region Methods

        public virtual void OnModifierDoubleClick(ModifierMouseArgs e)
        {
        }

        #endregion
    }

    public class ModifierMouseArgs : EventArgs
    {
        public ModifierMouseArgs(Point mousePoint)
        {
            this.MousePoint = mousePoint;
        }

        public Point MousePoint { get; }
    }
}
