/*
 * Ramp-up chart position, motor shaft or gearbox output; 0 matches neither.
 */
namespace Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

public enum RampUpChartTransmissionChainPosition
{
    AtMotorShaft = 1,
    AtGearBoxOutputShaft = 2
}
