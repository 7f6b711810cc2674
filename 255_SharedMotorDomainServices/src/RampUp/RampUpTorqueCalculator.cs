/*
 * Computes the torque available at a speed as the smallest of several limits: the motor's maximum
 * curve, an optional gearbox limit, a converter current curve, a power limit and a fixed
 * mechanical limit. Ramp up and ramp down share one routine and differ only in the converter curve
 * and power limit they pass, motoring for acceleration and regenerative for braking. A speed
 * outside the motor curve gives null, which makes the profile calculator drop the whole phase.
 */
using System;
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Provide torque (min of all sources) at given speed
/// </summary>
internal class RampUpTorqueCalculator : IRampUpTorqueCalculator
{
    public RampUpTorqueCalculator(ICurve2DAccessor motorMaxCurve, IGearboxTorqueLimitProvider gearboxTorqueLimitProvider, ICurve2DAccessor? maxCurveFromConverterCurrent, ICurve2DAccessor? maxCurveFromConverterRegenerativeCurrent, IPowerTorqueLimitProvider infeedTorqueLimitProvider, SZDouble? mechanicalTorqueLimit)
    {
        MotorMaxCurve = motorMaxCurve;
        GearboxTorqueLimitProvider = gearboxTorqueLimitProvider;
        MaxCurveFromConverterCurrent =  maxCurveFromConverterCurrent;
        MaxCurveFromConverterRegenerativeCurrent =  maxCurveFromConverterRegenerativeCurrent;
        PowerTorqueLimitProvider = infeedTorqueLimitProvider;
        MechanicalTorqueLimit = mechanicalTorqueLimit;
    }

    /// <summary>
    /// Max torque from the motor
    /// </summary>
    private ICurve2DAccessor MotorMaxCurve { get; }
    private IGearboxTorqueLimitProvider GearboxTorqueLimitProvider { get; }
    private ICurve2DAccessor? MaxCurveFromConverterCurrent { get; }
    private ICurve2DAccessor? MaxCurveFromConverterRegenerativeCurrent { get; }
    public IPowerTorqueLimitProvider PowerTorqueLimitProvider { get; }
    private SZDouble? MechanicalTorqueLimit { get; }


    /// <summary>
    /// Returns available motor torque for motor operation (acceleration/ramp up).
    /// returns null if no torque available
    /// </summary>
    public double? GetAvailableRampUpTorque(double speed)
    {
        // PowerTorqueLimitProvider may be null, in which case no power limit is applied.
        return GetAvailableMotorTorque(speed, MaxCurveFromConverterCurrent, PowerTorqueLimitProvider?.GetTorqueFromPower(speed) );
    }
    
    /// <summary>
    /// Returns available motor torque for motor operation (deceleration/ramp down).
    /// returns null if no torque available
    /// </summary>
    public double? GetAvailableRampDownTorque(double speed)
    {
        return GetAvailableMotorTorque(speed, MaxCurveFromConverterRegenerativeCurrent, PowerTorqueLimitProvider?.GetTorqueFromRegenerativePower(speed) );
    }

    public RampUpTorqueLimits GetRampUpLimitCurves()
    {
        // The power limit curves are sized from the motor curve's largest speed and largest
        // torque.
        return new RampUpTorqueLimits(MotorMaxCurve, GearboxTorqueLimitProvider?.GetGearboxTorqueLimitCurve(), MaxCurveFromConverterCurrent,MaxCurveFromConverterRegenerativeCurrent, PowerTorqueLimitProvider?.GetPowerTorqueLimitCurve(MotorMaxCurve.GetMaxX(), MotorMaxCurve.GetMaxY()),  PowerTorqueLimitProvider?.GetRegenerativePowerTorqueLimitCurve(MotorMaxCurve.GetMaxX(), MotorMaxCurve.GetMaxY()));
    }

    internal double? GetAvailableMotorTorque(double speed, ICurve2DAccessor? maxCurveConverter, double? infeedTorque)
    {
        // The first item of rounding speed to three significant digits is passed to the curve
        // lookups together with the exact speed.
        var speedRounded = Significance.RoundToSigDigits(speed, 3);
        // Only a failed motor curve lookup returns null; every other limit is skipped when absent.
        if (!MotorMaxCurve.TryGetYFromX(speed, speedRounded.Item1, out var torqueFromMotorCurve))
        {
            return null;
        }

        var availableTorque = torqueFromMotorCurve;
        if (GearboxTorqueLimitProvider != null)
        {
            var gearboxTorque = GearboxTorqueLimitProvider.GetGearboxTorqueLimit(speed);
            availableTorque = Math.Min(torqueFromMotorCurve, gearboxTorque);
        }

        // A failed converter lookup is ignored and leaves the torque as it was.
        if (maxCurveConverter != null && maxCurveConverter!.TryGetYFromX(speed, speedRounded.Item1, out var torqueFromConverterCurve))
        {
            availableTorque = Math.Min(availableTorque, torqueFromConverterCurve);
        }

        if (infeedTorque != null)
        {
            availableTorque = Math.Min(availableTorque, infeedTorque.Value);
        }
        if (MechanicalTorqueLimit != null)
        {
            // Example: motor 100, gearbox 80, converter 90, power limit 120 and no mechanical
            // limit give 80.
            availableTorque = Math.Min(availableTorque, MechanicalTorqueLimit.Value.Value);
        }
        return availableTorque;
    }
}
