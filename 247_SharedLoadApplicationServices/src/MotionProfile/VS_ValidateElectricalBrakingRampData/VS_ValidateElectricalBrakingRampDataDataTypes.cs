/*
 * Defines the input and result carriers for the electrical braking ramp validation. The input
 * wraps a single calculator and clones, compares and hashes through it. The result holds the
 * deceleration figures, the load additions, energy, braking effect and power as init-only
 * properties, and derives IsValid from them. It supports custom binary serialization, deep cloning
 * and value equality. The serialization constructor and GetObjectData read and write the same
 * seventeen named entries, so a new property has to be added to both, and also to Clone, Equals
 * and GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices.Interfaces;

using Siemens.Sizer.Significance.Compare;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;




using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;


namespace Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;

/// <summary>
/// Equality and the hash code rest only on the wrapped calculator, so two inputs are equal when
/// their calculators are equal by that type's Equals.
/// </summary>
public sealed class ValidateElectricalBrakingRampDataInput : ICloneable<ValidateElectricalBrakingRampDataInput>, IEquatable<ValidateElectricalBrakingRampDataInput>
{
    public IElectricalBrakingRampCalculator ElectricalBrakingRampCalculator { get; }
    public ValidateElectricalBrakingRampDataInput(IElectricalBrakingRampCalculator electricalBrakingRampCalculator)
    {
        ElectricalBrakingRampCalculator = electricalBrakingRampCalculator;
    }

    /// <summary>
    /// The copy wraps the calculator's CloneSafe result instead of sharing the same instance.
    /// </summary>
    public ValidateElectricalBrakingRampDataInput Clone()
    {
        return new ValidateElectricalBrakingRampDataInput(ElectricalBrakingRampCalculator.CloneSafe());
    }

    public bool Equals(ValidateElectricalBrakingRampDataInput other)
    {
        // The default EqualityComparer handles a null calculator on either side, so two inputs
        // without a calculator compare equal.
        return other != null && EqualityComparer<IElectricalBrakingRampCalculator>.Default.Equals(ElectricalBrakingRampCalculator, other.ElectricalBrakingRampCalculator);
    }
    public override bool Equals(object obj)
    {
        return Equals(obj as ValidateElectricalBrakingRampDataInput);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(ElectricalBrakingRampCalculator);
    }
}

/// <summary>
/// Any PinableDouble or PinableBool may be null, for example after deserializing data that lacks an
/// entry; Clone, Equals and GetHashCode all accept null members.
/// </summary>
[Serializable]
public class ValidateElectricalBrakingRampDataResult : ICloneable<ValidateElectricalBrakingRampDataResult>, ISerializable, IEquatable<ValidateElectricalBrakingRampDataResult>
{
    /// <summary>
    /// IsValid requires these three deceleration values; the pinable wrappers are compared and
    /// cloned as whole objects.
    /// </summary>
    public PinableDouble MaximumDeceleration { get; init; }
    public PinableDouble DurationOfDeceleration { get; init; }
    public PinableDouble DistanceOfDeceleration { get; init; }
    public PinableBool IsBackward { get; init; }
    /// <summary>
    /// ResultingAngle is a plain double and takes no part in IsValid.
    /// </summary>
    public double ResultingAngle { get; init; }
    public double MaximumRpm { get; init; }
    public double MaximumDecelerationRpm { get; init; }

    /// <summary>
    /// None of the load additions is checked by IsValid, so any of them may be null on a valid
    /// result.
    /// </summary>
    public PinableDouble LinearVelocity { get; init; }
    public PinableDouble AdditionalMass { get; init; }
    public PinableDouble AdditionalMomentOfInertia { get; init; }
    public PinableDouble AdditionalForce { get; init; }
    public PinableDouble AdditionalTorque { get; init; }
    public PinableDouble AdditionalAngleOfInclination { get; init; }

    /// <summary>
    /// These default to zero, not NaN, so a result built without them still passes their parts of
    /// IsValid.
    /// </summary>
    public double Energy { get; init; }
    public double BrakingEffect { get; init; }
    public double Power { get; init; }

    /// <summary>
    /// True only when Energy, BrakingEffect, Power, MaximumRpm and MaximumDecelerationRpm are not
    /// NaN and the three deceleration values are present and not NaN. For example, a result with
    /// every number set but DurationOfDeceleration null is invalid. The property is computed on
    /// each read and is never serialized.
    /// </summary>
    public bool IsValid => !double.IsNaN(Energy) && !double.IsNaN(BrakingEffect) && !double.IsNaN(Power)
        && !double.IsNaN(MaximumRpm) && !double.IsNaN(MaximumDecelerationRpm) &&
        MaximumDeceleration != null && !double.IsNaN(MaximumDeceleration.Value) &&
        DurationOfDeceleration != null && !double.IsNaN(DurationOfDeceleration.Value) &&
        DistanceOfDeceleration != null && !double.IsNaN(DistanceOfDeceleration.Value);

    public bool IsAntiSlipAccelerationLimitExceeded { get; init; }

    /// <summary>
    /// Used by object initializers such as the one in Clone; every property keeps its default, null
    /// or zero, until it is set.
    /// </summary>
    public ValidateElectricalBrakingRampDataResult() { }
    /// <summary>
    /// Walks the stored entries by name instead of fetching each one directly, so an entry missing
    /// from the stream leaves its property at the default instead of throwing, and entries with
    /// unknown names are ignored. The init-only setters can be assigned here because this is a
    /// constructor.
    /// </summary>
    public ValidateElectricalBrakingRampDataResult(SerializationInfo info, StreamingContext context)
    {
        foreach (var entry in info)
        {
            switch (entry.Name)
            {
                case nameof(MaximumDeceleration):
                    MaximumDeceleration = (PinableDouble)info.GetValue(nameof(MaximumDeceleration), typeof(PinableDouble));
                    break;
                case nameof(DurationOfDeceleration):
                    DurationOfDeceleration = (PinableDouble)info.GetValue(nameof(DurationOfDeceleration), typeof(PinableDouble));
                    break;
                case nameof(DistanceOfDeceleration):
                    DistanceOfDeceleration = (PinableDouble)info.GetValue(nameof(DistanceOfDeceleration), typeof(PinableDouble));
                    break;
                case nameof(Energy):
                    Energy = (double)info.GetValue(nameof(Energy), typeof(double));
                    break;
                case nameof(BrakingEffect):
                    BrakingEffect = (double)info.GetValue(nameof(BrakingEffect), typeof(double));
                    break;
                case nameof(Power):
                    Power = (double)info.GetValue(nameof(Power), typeof(double));
                    break;
                case nameof(MaximumRpm):
                    MaximumRpm = (double)info.GetValue(nameof(MaximumRpm), typeof(double));
                    break;
                case nameof(MaximumDecelerationRpm):
                    MaximumDecelerationRpm = (double)info.GetValue(nameof(MaximumDecelerationRpm), typeof(double));
                    break;
                case nameof(LinearVelocity):
                    LinearVelocity = (PinableDouble)info.GetValue(nameof(LinearVelocity), typeof(PinableDouble));
                    break;
                case nameof(AdditionalMass):
                    AdditionalMass = (PinableDouble)info.GetValue(nameof(AdditionalMass), typeof(PinableDouble));
                    break;
                case nameof(AdditionalMomentOfInertia):
                    AdditionalMomentOfInertia = (PinableDouble)info.GetValue(nameof(AdditionalMomentOfInertia), typeof(PinableDouble));
                    break;
                case nameof(AdditionalForce):
                    AdditionalForce = (PinableDouble)info.GetValue(nameof(AdditionalForce), typeof(PinableDouble));
                    break;
                case nameof(AdditionalTorque):
                    AdditionalTorque = (PinableDouble)info.GetValue(nameof(AdditionalTorque), typeof(PinableDouble));
                    break;
                case nameof(AdditionalAngleOfInclination):
                    AdditionalAngleOfInclination = (PinableDouble)info.GetValue(nameof(AdditionalAngleOfInclination), typeof(PinableDouble));
                    break;
                case nameof(IsBackward):
                    IsBackward = (PinableBool)info.GetValue(nameof(IsBackward), typeof(PinableBool));
                    break;
                case nameof(ResultingAngle):
                    ResultingAngle = (double)info.GetValue(nameof(ResultingAngle), typeof(double));
                    break;
                case nameof(IsAntiSlipAccelerationLimitExceeded):
                    IsAntiSlipAccelerationLimitExceeded = (bool)info.GetValue(nameof(IsAntiSlipAccelerationLimitExceeded), typeof(bool));
                    break;
            }
        }
    }

    /// <summary>
    /// Copies the plain values and clones each pinable value; null pinable values stay null.
    /// </summary>
    public ValidateElectricalBrakingRampDataResult Clone()
    {
        return new ValidateElectricalBrakingRampDataResult
        {
            MaximumDeceleration = MaximumDeceleration?.Clone(),
            DurationOfDeceleration = DurationOfDeceleration?.Clone(),
            DistanceOfDeceleration = DistanceOfDeceleration?.Clone(),
            Energy = Energy,
            Power = Power,
            BrakingEffect = BrakingEffect,
            MaximumRpm = MaximumRpm,
            MaximumDecelerationRpm = MaximumDecelerationRpm,
            IsBackward = IsBackward?.Clone(),
            ResultingAngle = ResultingAngle,
            LinearVelocity = LinearVelocity?.Clone(),
            AdditionalMass = AdditionalMass?.Clone(),
            AdditionalMomentOfInertia = AdditionalMomentOfInertia?.Clone(),
            AdditionalAngleOfInclination = AdditionalAngleOfInclination?.Clone(),
            AdditionalTorque = AdditionalTorque?.Clone(),
            AdditionalForce = AdditionalForce?.Clone(),
            IsAntiSlipAccelerationLimitExceeded = IsAntiSlipAccelerationLimitExceeded,
        };
    }
    /// <summary>
    /// Writes the pinable values as possibly null objects with their declared types; each name must
    /// match a case in the serialization constructor.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }
        // The order of the AddValue calls does not need to match the constructor, which looks
        // entries up by name.
        info.AddValue(nameof(MaximumDeceleration), MaximumDeceleration, typeof(PinableDouble));
        info.AddValue(nameof(DurationOfDeceleration), DurationOfDeceleration, typeof(PinableDouble));
        info.AddValue(nameof(DistanceOfDeceleration), DistanceOfDeceleration, typeof(PinableDouble));
        info.AddValue(nameof(Energy), Energy, typeof(double));
        info.AddValue(nameof(Power), Power, typeof(double));
        info.AddValue(nameof(BrakingEffect), BrakingEffect, typeof(double));
        info.AddValue(nameof(MaximumRpm), MaximumRpm, typeof(double));
        info.AddValue(nameof(MaximumDecelerationRpm), MaximumDecelerationRpm, typeof(double));
        info.AddValue(nameof(IsBackward), IsBackward, typeof(PinableBool));
        info.AddValue(nameof(ResultingAngle), ResultingAngle, typeof(double));
        info.AddValue(nameof(LinearVelocity), LinearVelocity, typeof(PinableDouble));
        info.AddValue(nameof(AdditionalMass), AdditionalMass, typeof(PinableDouble));
        info.AddValue(nameof(AdditionalForce), AdditionalForce, typeof(PinableDouble));
        info.AddValue(nameof(AdditionalTorque), AdditionalTorque, typeof(PinableDouble));
        info.AddValue(nameof(AdditionalAngleOfInclination), AdditionalAngleOfInclination, typeof(PinableDouble));
        info.AddValue(nameof(AdditionalMomentOfInertia), AdditionalMomentOfInertia, typeof(PinableDouble));
        info.AddValue(nameof(IsAntiSlipAccelerationLimitExceeded), IsAntiSlipAccelerationLimitExceeded, typeof(bool));
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ValidateElectricalBrakingRampDataResult);
    }

    /// <summary>
    /// The two-argument Equals calls resolve to object.Equals, which treats two nulls as equal and
    /// otherwise defers to the pinable type's own Equals. Plain doubles go through
    /// Compare.Double.IsEqual instead of ==, and IsValid is compared even though it follows from
    /// the other fields.
    /// </summary>
    public bool Equals(ValidateElectricalBrakingRampDataResult other)
    {
        return other != null &&
               Equals(MaximumDeceleration, other.MaximumDeceleration) &&
               Equals(DurationOfDeceleration, other.DurationOfDeceleration) &&
               Equals(DistanceOfDeceleration, other.DistanceOfDeceleration) &&
               Equals(IsBackward, other.IsBackward) &&
               Compare.Double.IsEqual(ResultingAngle, other.ResultingAngle) &&
               Compare.Double.IsEqual(MaximumRpm, other.MaximumRpm) &&
               Compare.Double.IsEqual(MaximumDecelerationRpm, other.MaximumDecelerationRpm) &&
               Equals(LinearVelocity, other.LinearVelocity) &&
               Equals(AdditionalMass, other.AdditionalMass) &&
               Equals(AdditionalMomentOfInertia, other.AdditionalMomentOfInertia) &&
               Equals(AdditionalForce, other.AdditionalForce) &&
               Equals(AdditionalTorque, other.AdditionalTorque) &&
               Equals(AdditionalAngleOfInclination, other.AdditionalAngleOfInclination) &&
               Compare.Double.IsEqual(Energy, other.Energy) &&
               Compare.Double.IsEqual(BrakingEffect, other.BrakingEffect) &&
               Compare.Double.IsEqual(Power, other.Power) &&
               IsValid == other.IsValid &&
               IsAntiSlipAccelerationLimitExceeded == other.IsAntiSlipAccelerationLimitExceeded;
    }

    /// <summary>
    /// Combines the same members that Equals compares, including the derived IsValid; null pinable
    /// values are added without throwing.
    /// </summary>
    public override int GetHashCode()
    {
        var code = new HashCode();
        code.Add(MaximumDeceleration);
        code.Add(DurationOfDeceleration);
        code.Add(DistanceOfDeceleration);

        code.Add(IsBackward);
        code.Add(ResultingAngle);
        code.Add(MaximumRpm);
        code.Add(MaximumDecelerationRpm);

        code.Add(LinearVelocity);
        code.Add(AdditionalMass);
        code.Add(AdditionalMomentOfInertia);
        code.Add(AdditionalForce);
        code.Add(AdditionalTorque);
        code.Add(AdditionalAngleOfInclination);

        code.Add(Energy);
        code.Add(BrakingEffect);
        code.Add(Power);
        code.Add(IsValid);
        code.Add(IsAntiSlipAccelerationLimitExceeded);

        return code.ToHashCode();
    }
}
