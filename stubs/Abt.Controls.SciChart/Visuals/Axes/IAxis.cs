// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): what the surface and its viewport manager ask of an axis.
namespace Abt.Controls.SciChart.Visuals.Axes
{
    public enum AutoRange
    {
        Once,
        Always,
        Never
    }

    public interface IAxis
    {
        AutoRange AutoRange { get; }

        IRange VisibleRange { get; set; }

        IRange GetMaximumRange();

        IRange CalculateYRange(RenderPassInfo renderPassInfo);
    }
}
