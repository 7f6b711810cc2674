using System;
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance.Compare;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.RampUp;

/// <summary>
/// Converts a speed step and a net torque into time using t = J·Δω / T, with speed given in rpm.
/// </summary>
internal class RampUpTimeCalculator : IRampUpTimeCalculator
{
    public RampUpTimeCalculator(double externalInertia, double internalInertia, ICounterTorqueProvider counterTorqueProvider)
    {
        ExternalInertia = externalInertia;
        InternalInertia = internalInertia;
        CounterTorqueProvider = counterTorqueProvider;
        CounterTorqueProvider = counterTorqueProvider;
    }

    /// <summary>
    /// External inertia in kgm²
    /// </summary>
    public double ExternalInertia { get; }

    /// <summary>
    /// Internal inertia in kgm²
    /// </summary>
    public double InternalInertia { get; }

    /// <summary>
    /// Provides counter torque which depends on the motor speed.
    /// </summary>
    public ICounterTorqueProvider CounterTorqueProvider { get; }

    /// <summary>
    /// Calculates time needed to ramp up motor to actual speed considering the full speed diff.
    /// </summary>
    /// <param name="maxTorque">Max available torque</param>
    public (double?, double) CalculateRampUpTime(double previousSpeed,
        double actualSpeed, double maxTorque)
    {
        var counterTorque = CounterTorqueProvider.GetCounterTorque(actualSpeed);
        // During ramp up, counter torque subtracts from the motor torque; a missing value counts
        // as zero.
        var netAvailableTorque = maxTorque - (counterTorque ?? 0);
        return (CalculateTime(actualSpeed - previousSpeed, netAvailableTorque), netAvailableTorque);
    }

    /// <summary>
    /// Calculates time needed to ramp down motor to actual speed.
    /// </summary>
    /// <param name="maxTorque">Max available torque</param>
    public (double?, double) CalculateRampDownTime(double previousSpeed,
        double actualSpeed, double maxTorque)
    {
        var counterTorque = CounterTorqueProvider.GetCounterTorque(actualSpeed);
        // During braking, counter torque adds to the braking torque, since the load helps slow the
        // motor down.
        var netAvailableTorque = maxTorque + (counterTorque ?? 0);
        return (CalculateTime(Math.Abs(previousSpeed - actualSpeed), netAvailableTorque), netAvailableTorque);
    }

    public ICurve2DAccessor? GetCounterTorqueCurve(double maxRampUpSpeed)
    {
        return CounterTorqueProvider.GetCounterTorqueCurve(maxRampUpSpeed);
    }

    /// <summary>
    /// Returns null when torque is zero or less, meaning the step can never be completed.
    /// </summary>
    internal double? CalculateTime(double speedDiff, double availableTorque)
    {
        if (Compare.Double.IsLowerOrEqual(availableTorque, 0))
        {
            return null;
        }

        // Converts rpm to rad/s with 2π/60; for example J = 0.5 kgm², 60 rpm and 10 Nm give 0.5 ·
        // 6.283 / 10 ≈ 0.314 s.
        return (ExternalInertia + InternalInertia) * speedDiff * (2 * Math.PI / 60) / availableTorque;
    }
}
