/*
 * Immutable snapshot of the ramp-up inputs: load inertia and counter torque at the motor shaft,
 * speed and torque limits, infeed and regenerative power limits, and three flags. The constructor
 * stores its nine arguments as they are, with no validation or defaults. Equals compares all nine
 * fields and GetHashCode mixes the same nine, so equal instances hash alike.
 */
namespace Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

using System;
using System.Collections.Generic;
using DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;

public class RampUpUserInput: EqualityComparerBase<RampUpUserInput>
{
    /// <summary>
    /// These are get-only properties, so none of them can be reassigned after construction.
    /// </summary>
    public NumericInputValue LoadInertiaAtMotorShaft { get; }
    public NumericInputValue CounterTorqueAtMotorShaft { get; }
    public bool UseLoadAsAdditionalCounterTorque { get; }
    public NumericInputValue MaxRampUpSpeed { get; }
    public NumericInputValue MechanicalTorqueLimit { get; }
    public NumericInputValue UsedMaximumInfeedPower { get; }
    public NumericInputValue UsedMaximumRegenerativeOrBrakingPower { get; }
    public bool ConsiderRampUpInDcLinkPowerCalculation { get; }
    public bool ConsiderRampDownInDcLinkPowerCalculation { get; }
        
    /// <summary>
    /// Several parameters share the type NumericInputValue or bool, so arguments passed in the
    /// wrong order still compile; named arguments keep them apart.
    /// </summary>
    public RampUpUserInput(
        NumericInputValue loadInertiaAtMotorShaft,
        NumericInputValue counterTorqueAtMotorShaft,
        bool useLoadAsAdditionalCounterTorque,
        NumericInputValue maxRampUpSpeed,
        NumericInputValue mechanicalTorqueLimit,
        NumericInputValue usedMaximumInfeedPower,
        NumericInputValue usedMaximumRegenerativeOrBrakingPower,
        bool considerRampUpInDcLinkPowerCalculation,
        bool considerRampDownInDcLinkPowerCalculation
    )
    {
        this.LoadInertiaAtMotorShaft = loadInertiaAtMotorShaft;
        this.CounterTorqueAtMotorShaft = counterTorqueAtMotorShaft;
        this.UseLoadAsAdditionalCounterTorque = useLoadAsAdditionalCounterTorque;
        this.MaxRampUpSpeed = maxRampUpSpeed;
        this.MechanicalTorqueLimit = mechanicalTorqueLimit;
        this.UsedMaximumInfeedPower = usedMaximumInfeedPower;
        this.UsedMaximumRegenerativeOrBrakingPower = usedMaximumRegenerativeOrBrakingPower;
        this.ConsiderRampUpInDcLinkPowerCalculation = considerRampUpInDcLinkPowerCalculation;
        this.ConsiderRampDownInDcLinkPowerCalculation = considerRampDownInDcLinkPowerCalculation;
    }
        
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not RampUpUserInput other) return false;

        // NumericInputValue fields are compared through EqualityComparer.Default, which handles
        // null and otherwise uses the type's own Equals; the bool fields are compared directly.
        if (!EqualityComparer<NumericInputValue>.Default.Equals(LoadInertiaAtMotorShaft, other.LoadInertiaAtMotorShaft)) return false;
        if (!EqualityComparer<NumericInputValue>.Default.Equals(CounterTorqueAtMotorShaft, other.CounterTorqueAtMotorShaft)) return false;
        if (UseLoadAsAdditionalCounterTorque != other.UseLoadAsAdditionalCounterTorque) return false;
        if (!EqualityComparer<NumericInputValue>.Default.Equals(MaxRampUpSpeed, other.MaxRampUpSpeed)) return false;
        if (!EqualityComparer<NumericInputValue>.Default.Equals(MechanicalTorqueLimit, other.MechanicalTorqueLimit)) return false;
        if (!EqualityComparer<NumericInputValue>.Default.Equals(UsedMaximumInfeedPower, other.UsedMaximumInfeedPower)) return false;
        if (!EqualityComparer<NumericInputValue>.Default.Equals(UsedMaximumRegenerativeOrBrakingPower, other.UsedMaximumRegenerativeOrBrakingPower)) return false;
        if (ConsiderRampUpInDcLinkPowerCalculation != other.ConsiderRampUpInDcLinkPowerCalculation) return false;
        if (ConsiderRampDownInDcLinkPowerCalculation != other.ConsiderRampDownInDcLinkPowerCalculation) return false;

        // Reached only when all nine fields match; the fields are checked in declaration order,
        // and the first mismatch returns false.
        return true;
    }
        
    public override int GetHashCode()
    {
        // HashCode.Combine accepts at most eight values, so the first five fields are combined
        // into one hash, which then joins the last four; that outer call takes five values and
        // covers all nine fields.
        return HashCode.Combine(
            HashCode.Combine(
                LoadInertiaAtMotorShaft,
                CounterTorqueAtMotorShaft,
                UseLoadAsAdditionalCounterTorque,
                MaxRampUpSpeed,
                MechanicalTorqueLimit
            ),
            UsedMaximumInfeedPower,
            UsedMaximumRegenerativeOrBrakingPower,
            ConsiderRampUpInDcLinkPowerCalculation,
            ConsiderRampDownInDcLinkPowerCalculation);
    }
}
