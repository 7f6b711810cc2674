/*
 * Holds one init-only transmission row: caption, ratio, inertia, efficiency and friction torque
 * texts.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public class TransmissionRow
{
    public string HeaderText { get; init; }
    public string Ratio { get; init; }
    public string Inertia { get; init; }
    public string Efficiency { get; init; }
    public string FrictionTorque { get; init; }
}
