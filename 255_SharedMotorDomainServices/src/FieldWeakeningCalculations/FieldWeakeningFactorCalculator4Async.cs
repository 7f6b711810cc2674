/*
 * Computes the field-weakening factor as the motor loads' highest work speed divided by the
 * adjusted rated speed, giving null when there are no loads or no maximum speed.
 */
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;

public class FieldWeakeningFactorCalculator4Async : IFieldWeakeningFactorCalculator
{
    private readonly AllLoadsAtStage _loadsOnMotor;
    private readonly double          _adjustedRatedSpeed;

    public FieldWeakeningFactorCalculator4Async(AllLoadsAtStage loadsOnMotor, double adjustedRatedSpeed)
    {
        _loadsOnMotor = loadsOnMotor;
        _adjustedRatedSpeed = adjustedRatedSpeed;
    }

    public double? CalculateFieldWeakeningFactor()
    {
        var maxWorkSpeed = _loadsOnMotor?.GetMaxWorkSpeed();
        // Example: a maximum work speed of 3000 against an adjusted rated speed of 1500 gives a
        // factor of 2.0.
        return maxWorkSpeed != null
            ? maxWorkSpeed.Value / _adjustedRatedSpeed
            : null;
    }
}
