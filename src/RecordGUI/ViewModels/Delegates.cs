/*
 * Declares two callback signatures: one taking a FilterModel, one with no arguments.
 */
namespace Melvitia.Record.RecordGUI.ViewModels
{
    using RecordDataTypes.DataGridModels;

    public delegate void ApplyFilterDelegate(FilterModel aFilter);

    public delegate void OnChartUpdateDelegate();
}
