/*
 * Holds the column header texts for a load-cycle table. Each value is init-only, and the columns
 * match those of the load-cycle rows, including the static torques. The class has a parameterless
 * constructor, so it can serve as the header type of PrintableTableGeneric.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public sealed class LoadCycleTableHeader : ITableHeader
{
    public string Section { get; init; }
    public string Duration { get; init; }
    public string EndSpeed { get; init; }
    public string TotalStartTorque { get; init; }
    public string TotalEndTorque { get; init; }
    public string StaticStartTorque { get; init; }
    public string StaticEndTorque { get; init; }
    public string AccelerationType { get; init; }
    public string StartAcceleration { get; init; }
    public string EndAcceleration { get; init; }
    public string MassInertia { get; init; }
    public string TorqueOff { get; init; }
}
