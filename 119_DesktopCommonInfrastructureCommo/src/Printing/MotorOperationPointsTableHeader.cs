/*
 * Holds init-only column header texts for torque, speed and utilization in operation point tables.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public sealed class MotorOperationPointsTableHeader : ITableHeader
{
    public string Torque { get; init; }

    public string Speed { get; init; }
    public string Utilization { get; init; }
}
