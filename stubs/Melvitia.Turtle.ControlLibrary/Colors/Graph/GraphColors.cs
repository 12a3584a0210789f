// Stand-in for Melvitia.Turtle.ControlLibrary: the graph theme (the rollover marker brush) and the palette of line colours.
namespace Melvitia.Turtle.ControlLibrary.Colors.Graph
{
    using System.Windows;
    using System.Windows.Media;

    public class MelvitiaTheme : ResourceDictionary
    {
        public MelvitiaTheme()
        {
            var rolloverBrush = new SolidColorBrush(Color.FromRgb(0x40, 0x40, 0x40));
            rolloverBrush.Freeze();
            this["AllInOneRolloverLineColor"] = rolloverBrush;
        }
    }

    public static class GraphLineColors
    {
        private static readonly Color[] Palette =
        {
            Color.FromRgb(0x1F, 0x77, 0xB4),
            Color.FromRgb(0xD6, 0x27, 0x28),
            Color.FromRgb(0x2C, 0xA0, 0x2C),
            Color.FromRgb(0xFF, 0x7F, 0x0E),
            Color.FromRgb(0x94, 0x67, 0xBD),
            Color.FromRgb(0x8C, 0x56, 0x4B),
            Color.FromRgb(0x17, 0xBE, 0xCF),
            Color.FromRgb(0xE3, 0x77, 0xC2)
        };

        public static Color GetLineColor(int index)
        {
            int length = GraphLineColors.Palette.Length;
            return GraphLineColors.Palette[((index % length) + length) % length];
        }
    }
}
