using Compare = Siemens.Sizer.Significance.Compare;
namespace Shared.Motor.DomainServices.PowerCalculations;

using System;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance.Compare;
using Common.DomainModel.Commons;
using Common.DomainModel.Commons.Load;

/// <summary>
/// Helper class for calculating power from <see cref="AllLoadsAtStage"/>
/// </summary>
/// <remarks>
/// This method is different from <see cref="LinearPowerCalculator"/> by using quadratic dependency of speed
/// for mechanical power calculation.
/// </remarks>
public class PowerCalculator : PowerCalculatorBase
{
    /// <summary>
    /// Gets average speed converted to angular speed
    /// </summary>
    /// <param name="speed">average speed</param>
    /// <returns>angular speed</returns>
    protected override double GetSpeed(double speed) => speed.Rpm2Angular();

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
        var mechanicalPower = GetMechanicalPower(currentAngularSpeed, currentTorque);
        // The resistance model needs all three stall values. If any of them is missing, the
        // efficiency model is used instead.
        if (stallTorque.HasValue && stallCurrent.HasValue && strandResistance.HasValue)
        {
            return CalculatePowerWithStrandResistance(
                        Math.Sign(currentAngularSpeed),
                        mechanicalPower,
                        currentTorque,
                        currentCurrent,
                        stallTorque.Value,
                        stallCurrent.Value,
                        strandResistance.Value);
        }

        return CalculatePowerWithEfficiency(mechanicalPower, motorEta);
    }

    /// <summary>
    /// Same braking rule as the linear calculator, but the loss here depends on stall torque and
    /// stall current (see CalculatePowerLoss).
    /// </summary>
    internal static double CalculatePowerWithStrandResistance(
        int signOfMotorSpeed,
        double motorPower,
        double motorTorque,
        double motorCurrent,
        double stallTorque,
        double stallCurrent,
        double strandResistance)
    {
        var powerLoss = CalculatePowerLoss(motorTorque, motorCurrent, stallTorque, stallCurrent, strandResistance);

        // Zero is returned only when regenerating, when the absolute mechanical power is below the
        // loss, and when the torque is non-zero. Otherwise the loss is added to the signed power.
        if (Math.Sign(motorTorque) == -1 * signOfMotorSpeed &&
            Compare.Double.IsLower(Math.Abs(motorPower), powerLoss) &&
            !Compare.Double.IsEqual(motorTorque, 0.0))
        {
            return 0.0;
        }
        else
        {
            return motorPower + powerLoss;
        }
    }

    internal static double CalculatePowerLoss(
        double motorTorque,
        double motorCurrent,
        double stallTorque,
        double stallCurrent,
        double strandResistance)
    {
        // At or below stall torque, the loss is based on stall current, so it never drops below
        // the stall loss. Above stall torque, the actual motor current is used. Example: with a
        // stall torque of 5 and a torque of 3, the stall current is used.
        var current = Compare.Double.IsLowerOrEqual(Math.Abs(motorTorque), stallTorque) ? stallCurrent : motorCurrent;
        return ThreePhasePowerConstant * strandResistance * current * current;
    }

    /// <summary>
    /// Calculates the power of the motor
    /// </summary>
    /// <param name="speed">The speed of the motor</param>
    /// <param name="torque">The torque of the motor</param>
    /// <param name="current">The current of the motor</param>
    /// <param name="motorEta">The efficiency of the motor</param>
    /// <param name="stallTorque">The stall torque</param>
    /// <param name="stallCurrent">The stall current</param>
    /// <param name="strandResistance">The strand resistance</param>
    /// <param name="isRegenerative">A flag indicating whether or not the calculation should be run in regenerative</param>
    /// <returns>The power of the motor</returns>
    public double CalculateElectricalMotorPower(
        double speed,
        double torque,
        double current,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance,
        bool isRegenerative)
    {
        // Torque is inverted so that a regenerative load is treated as generating, which makes the
        // mechanical power negative.
        if (isRegenerative)
        {
            torque = -torque;
        }

        var power = GetPower(GetSpeed(speed), torque, current, motorEta, stallTorque, stallCurrent, strandResistance);

        // In regenerative mode, a positive net power means losses exceed the power fed back. That
        // case is clamped to zero, so only real feedback is reported.
        if (isRegenerative && Compare.Double.IsGreater(power, 0.0))
        {
            power = 0.0;
        }

        // The caller always receives a magnitude. The direction is conveyed by isRegenerative.
        return Math.Abs(power);
    }
}
