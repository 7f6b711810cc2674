using Compare = Siemens.Sizer.Significance.Compare;
namespace Shared.Motor.DomainServices.PowerCalculations;

using System;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance.Compare;
using Common.DomainModel.Commons.Load;

/// <summary>
/// Helper class for calculating power of a motor with linearized <see cref="ILoadCycleSegment.EffectiveWorkLoad"/>
/// </summary>
/// <remarks>
/// This method is different from <see cref="PowerCalculator"/> by using linear dependency of speed 
/// for mechanical power calculation.
/// </remarks>
public class LinearPowerCalculator : PowerCalculatorBase
{
    /// <summary>
    /// Gets average speed converted to speed per second
    /// </summary>
    /// <param name="speed">average speed</param>
    /// <returns>speed per second</returns>
    protected override double GetSpeed(double speed) => speed / 60;

    /// <summary>
    /// Gets the actual power of the motor, considering strand resistance
    /// </summary>
    /// <param name="currentAngularSpeed">The current speed of the motor</param>
    /// <param name="currentTorque">The current torque of the motor</param>
    /// <param name="currentCurrent">The current of the motor</param>
    /// <param name="motorEta">The efficiency of the motor</param>
    /// <param name="stallTorque">The motor stall torque the <paramref name="strandResistance"/> is referred to</param>
    /// <param name="stallCurrent">The motor stall current the <paramref name="strandResistance"/> is referred to</param>
    /// <param name="strandResistance">The strand resistance per phase</param>
    /// <returns>the power that the motor has</returns>
    protected override double GetPower(
        double currentAngularSpeed,
        double currentTorque,
        double currentCurrent,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance)
    {
        // Mechanical power is signed: it is negative when torque opposes the direction of
        // rotation, which is the generating case.
        var mechanicalPower = GetMechanicalPower(currentAngularSpeed, currentTorque);
        if (stallTorque.HasValue && stallCurrent.HasValue && strandResistance.HasValue)
        {
            // The resistance model is used only when all three stall values are present. This
            // implementation passes only the resistance on, so the loss always uses the actual
            // current.
            return CalculatePowerWithStrandResistance(
                        Math.Sign(currentAngularSpeed),
                        mechanicalPower,
                        currentTorque,
                        currentCurrent,
                        strandResistance.Value);
        }

        // With any stall value missing, the losses come from efficiency instead.
        return CalculatePowerWithEfficiency(mechanicalPower, motorEta);
    }

    /// <summary>
    /// Adds the copper loss to the signed mechanical power. Example: a resistance of 0.5 and a
    /// current of 10 give 4.2 * 0.5 * 100 = 210 as the loss.
    /// </summary>
    internal static double CalculatePowerWithStrandResistance(
        int signOfMotorSpeed,
        double motorPower,
        double motorTorque,
        double motorCurrent,
        double strandResistance)
    {
        var current = motorCurrent;
        var powerLoss = ThreePhasePowerConstant * strandResistance * current * current;

        // When generating, the power fed back is smaller than the copper loss, and the torque is
        // not zero, the winding uses up all regenerated power. The net power is then reported as
        // zero rather than as a positive draw.
        if (Math.Sign(motorTorque) == -1 * signOfMotorSpeed &&
            Compare.Double.IsLower(Math.Abs(motorPower), powerLoss) &&
            !Compare.Double.IsEqual(motorTorque, 0.0))
        {
            return 0.0;
        }
        else
        {
            // This also applies at zero speed: Math.Sign gives 0, the condition above fails, and
            // the result is the motor power plus the full loss.
            return motorPower + powerLoss;
        }
    }
}
