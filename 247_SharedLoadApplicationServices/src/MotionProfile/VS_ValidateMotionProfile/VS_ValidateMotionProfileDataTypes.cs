/*
 * Defines the input and result carriers for motion profile validation. The input wraps one motion
 * profile calculator and leaves cloning, equality and hashing to it. The result pairs the
 * validated MotionProfile with its LoadCycleData and two flags, and derives ProfileIsValid and
 * IsEmpty from the profile. It supports custom serialization of its four stored members, deep
 * cloning and value equality, and its properties have public setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Interfaces;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using System.Linq;
using Siemens.Sizer.Significance.Compare;

using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;


using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;


namespace Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile;

using MotionProfile = Shared.Load.DomainModel.MotionProfile.MotionProfile;


/// <summary>
/// Two inputs are equal when their calculators are equal through the default comparer, which also
/// treats two null calculators as equal.
/// </summary>
public class ValidateMotionProfileInput : ICloneable<ValidateMotionProfileInput>, IEquatable<ValidateMotionProfileInput>
{
    public IMotionProfileCalculator MotionProfileCalculator { get; }

    public ValidateMotionProfileInput(IMotionProfileCalculator motionProfileCalculator)
    {
        MotionProfileCalculator = motionProfileCalculator;
    }

    /// <summary>
    /// The copy holds the calculator's CloneSafe result, not the same instance.
    /// </summary>
    public ValidateMotionProfileInput Clone()
    {
        return new ValidateMotionProfileInput(MotionProfileCalculator.CloneSafe());
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ValidateMotionProfileInput);
    }

    public bool Equals(ValidateMotionProfileInput other)
    {
        return other != null && EqualityComparer<IMotionProfileCalculator>.Default.Equals(MotionProfileCalculator, other.MotionProfileCalculator);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(MotionProfileCalculator);
    }
}


[Serializable]
public class ValidateMotionProfileResult
    : ICloneable<ValidateMotionProfileResult>, ISerializable, IEquatable<ValidateMotionProfileResult>
{
    /// <summary>
    /// MotionProfile here means the domain model type through the alias above, not the enclosing
    /// namespace of the same name.
    /// </summary>
    public MotionProfile Profile { get; set; }
    public LoadCycleData LoadCycle { get; set; }


    /// <summary>
    /// A null profile counts as invalid instead of throwing.
    /// </summary>
    public bool ProfileIsValid => Profile?.IsValid ?? false;

    public bool IsAntiSlipAccelerationLimitExceeded { get; set; }

    public bool AreTheFirstAndLastPointsSpeedIdentical { get; set; }

    /// <summary>
    /// Builds a new instance on every read, so a caller that changes the returned object's settable
    /// properties does not affect later reads. It holds a default profile and load cycle, no
    /// anti-slip violation, and first and last speeds marked identical.
    /// </summary>
    public static ValidateMotionProfileResult Empty
    {
        get
        {
            return new ValidateMotionProfileResult(
                new MotionProfile(),
                new LoadCycleData(),
                false,
                true
            );
        }
    }

    /// <summary>
    /// True only when a profile with a non-null Movements sequence has no movements; a null profile
    /// or null Movements gives false, so empty and missing are told apart.
    /// </summary>
    public bool IsEmpty
    {
        get { return Profile?.Movements != null && !Profile.Movements.Any();  }
    }

    public ValidateMotionProfileResult() { }

    /// <summary>
    /// Looks entries up by name while enumerating, so a missing entry leaves its member at the
    /// default and unknown names are skipped; the derived ProfileIsValid and IsEmpty are not
    /// stored.
    /// </summary>
    public ValidateMotionProfileResult(SerializationInfo info, StreamingContext context)
    {
        foreach (var entry in info)
        {
            switch (entry.Name)
            {
                case nameof(Profile):
                    Profile = (MotionProfile)info.GetValue(nameof(Profile), typeof(MotionProfile));
                    break;
                case nameof(LoadCycle):
                    LoadCycle = (LoadCycleData)info.GetValue(nameof(LoadCycle), typeof(LoadCycleData));
                    break;
                case nameof(IsAntiSlipAccelerationLimitExceeded):
                    IsAntiSlipAccelerationLimitExceeded = (bool)info.GetValue(nameof(IsAntiSlipAccelerationLimitExceeded), typeof(bool));
                    break;
                case nameof(AreTheFirstAndLastPointsSpeedIdentical):
                    AreTheFirstAndLastPointsSpeedIdentical = (bool)info.GetValue(nameof(AreTheFirstAndLastPointsSpeedIdentical), typeof(bool));
                    break;
            }
        }
    }

    public ValidateMotionProfileResult(
        MotionProfile motionProfile,
        LoadCycleData loadCycle,
        bool isAntiSlipAccelerationLimitExceeded,
        bool areTheFirstAndLastPointsSpeedIdentical)
    {
        Profile = motionProfile;
        LoadCycle = loadCycle;
        IsAntiSlipAccelerationLimitExceeded = isAntiSlipAccelerationLimitExceeded;
        AreTheFirstAndLastPointsSpeedIdentical = areTheFirstAndLastPointsSpeedIdentical;
    }

    /// <summary>
    /// Deep-copies the profile and load cycle when they are present; the two flags are copied as
    /// values.
    /// </summary>
    public ValidateMotionProfileResult Clone()
    {
        return new ValidateMotionProfileResult(Profile?.Clone(),
                                               LoadCycle?.Clone(),
                                               IsAntiSlipAccelerationLimitExceeded,
                                               AreTheFirstAndLastPointsSpeedIdentical);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ValidateMotionProfileResult);
    }

    /// <summary>
    /// Profile and LoadCycle go through object.Equals, so two nulls match; the derived
    /// ProfileIsValid and IsEmpty are compared as well.
    /// </summary>
    public bool Equals(ValidateMotionProfileResult other)
    {
        return other != null &&
               Equals(Profile, other.Profile) &&
               Equals(LoadCycle, other.LoadCycle) &&
               ProfileIsValid == other.ProfileIsValid &&
               IsAntiSlipAccelerationLimitExceeded == other.IsAntiSlipAccelerationLimitExceeded &&
               AreTheFirstAndLastPointsSpeedIdentical == other.AreTheFirstAndLastPointsSpeedIdentical &&
               IsEmpty == other.IsEmpty;
    }

    /// <summary>
    /// Hashes the same six values that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            Profile,
            LoadCycle,
            ProfileIsValid,
            IsAntiSlipAccelerationLimitExceeded,
            AreTheFirstAndLastPointsSpeedIdentical,
            IsEmpty);
    }

    /// <summary>
    /// Each entry name must match a case in the serialization constructor.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }
        info.AddValue(nameof(Profile), Profile, typeof(MotionProfile));
        info.AddValue(nameof(LoadCycle), LoadCycle, typeof(LoadCycleData));
        info.AddValue(nameof(IsAntiSlipAccelerationLimitExceeded), IsAntiSlipAccelerationLimitExceeded, typeof(bool));
        info.AddValue(nameof(AreTheFirstAndLastPointsSpeedIdentical), AreTheFirstAndLastPointsSpeedIdentical, typeof(bool));
    }
}
