/*
 * Calculator that the factory returns when cable-based speed utilization does not apply; it
 * reports zero cable resistance and zero utilization for any input.
 */
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;
public class EmptySpeedUtilizationCalculator : ISpeedUtilizationCalculator
{
    public double GetCableResistance() { return 0.0; } 
    public double? GetSpeedUtilization(ICurrentCalculatorForOneSegment currentCalculator, AllLoadsAtStage loadsOnMotor)
    {
        return 0.0;
    }
}
