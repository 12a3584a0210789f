/*
 * Chart content modes and print-or-export modes; the lower-case members are aliases with the same
 * values as the three main modes.
 */
namespace Melvitia.Record.RecordGUI.Models.GraphModels
{
    public enum VisualChartMode
    {
        OnlyAnalog,
        OnlyBinar,
        AnalogBinar,
        analog = OnlyAnalog,
        binar = OnlyBinar,
        all = AnalogBinar
    }

    public enum PrintPreviewMode
    {
        print,
        export
    }
}
