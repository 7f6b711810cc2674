/*
 * Holds init-only column header texts for the gear ratio, inertia, efficiency and friction torque
 * columns of the transmission table.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public sealed class TransmissionTableHeader : ITableHeader
{
    public string GearRatio { get; init; }
    public string Inertia { get; init; }
    public string Eta_F { get; init; }
    public string FrictionTorque { get; init; }
}
