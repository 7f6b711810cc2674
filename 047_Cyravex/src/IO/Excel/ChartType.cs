/*
 * Lists the chart kinds available: pie, clustered column, stacked bar and line with markers.
 */
namespace Cyravex.IO.Excel
{
    public enum ChartType
    {
        Pie,
        ColumnClustered,
        BarStacked,
        LineMarkers,
    }
}
