/*
 * Carries the computed figures of an electrical braking ramp: deceleration limits, speeds,
 * additional loads, and the resulting energy, braking effect and power, plus a flag for the
 * anti-slip acceleration limit.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

public class ElectricalBrakingRampValidationResult
{
    public PinableDouble MaximumDeceleration { get; set; }
    public PinableDouble DurationOfDeceleration { get; set; }
    public PinableDouble DistanceOfDeceleration { get; set; }
    public PinableBool IsBackward { get; set; }
    public double ResultingAngle { get; set; }
    public double MaximumRpm { get; set; }
    public double MaximumDecelerationRpm { get; set; }
    public PinableDouble LinearVelocity { get; set; }
    public PinableDouble AdditionalMass { get; set; }
    public PinableDouble AdditionalMomentOfInertia { get; set; }
    public PinableDouble AdditionalForce { get; set; }
    public PinableDouble AdditionalTorque { get; set; }
    public PinableDouble AdditionalAngleOfInclination { get; set; }
    public double Energy { get; set; }
    public double BrakingEffect { get; set; }
    public double Power { get; set; }
    
    /// <summary>
    /// True only when energy, braking effect, power and both rpm figures are not NaN, and the three
    /// deceleration values are non-null with non-NaN values. Each null check comes before its Value
    /// read, so short-circuiting never dereferences null. Infinity still passes, and angle, linear
    /// velocity and the additional loads are not checked. For example, Energy = NaN makes this
    /// false.
    /// </summary>
    public bool IsValid => !double.IsNaN(Energy) && 
                           !double.IsNaN(BrakingEffect) &&
                           !double.IsNaN(Power) &&
                           !double.IsNaN(MaximumRpm) &&
                           !double.IsNaN(MaximumDecelerationRpm) &&
                           MaximumDeceleration is not null && !double.IsNaN(MaximumDeceleration.Value) &&
                           DurationOfDeceleration is not null && !double.IsNaN(DurationOfDeceleration.Value) &&
                           DistanceOfDeceleration is not null && !double.IsNaN(DistanceOfDeceleration.Value);

    public bool IsAntiSlipAccelerationLimitExceeded { get; set; }
}
