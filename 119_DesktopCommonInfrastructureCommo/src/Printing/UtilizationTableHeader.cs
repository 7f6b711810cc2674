/*
 * Holds init-only header texts for the required, available and utilization columns.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public sealed class UtilizationTableHeader : ITableHeader
{
    public string Required { get; init; }
    public string Available { get; init; }
    public string Utilization { get; init; }
}
