/*
 * Holds five SZDouble quantities marked as available and calculated at gearbox output: rated
 * power, rated torque M2, rated current, torque M2 at speed 0, and stall current. Unlike the two
 * measured parts, it has no speed value. Clone rebuilds each quantity from its Value and
 * SigDigits, and Equals compares all five with IsEqual. GetHashCode folds the same five, in
 * declaration order, into one int. SystemicData uses this class as its calculated part.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

// ReSharper disable once CheckNamespace
namespace Shared.Motor.DomainModel.GearedMotor;

public class SystemicDataCalculatedAtGearboxOutput : EqualityComparerBase<SystemicDataCalculatedAtGearboxOutput>, ICloneable<SystemicDataCalculatedAtGearboxOutput>
{
    /// <summary>
    /// Takes five values with no speed argument, so the argument order differs from the
    /// six-argument input and output classes. Nothing is validated.
    /// </summary>
    public SystemicDataCalculatedAtGearboxOutput(SZDouble ratedPowerAvailable, SZDouble ratedTorqueM2Available, SZDouble ratedCurrentAvailable, SZDouble torqueM2AtSpeed0Available, SZDouble stallCurrentAvailable)
    {
        RatedPowerAvailable = ratedPowerAvailable;
        RatedTorqueM2Available = ratedTorqueM2Available;
        RatedCurrentAvailable = ratedCurrentAvailable;
        TorqueM2AtSpeed0Available = torqueM2AtSpeed0Available;
        StallCurrentAvailable = stallCurrentAvailable;
    }

    public SZDouble RatedPowerAvailable { get; }
    public SZDouble RatedTorqueM2Available { get; }
    public SZDouble RatedCurrentAvailable { get; }
    public SZDouble TorqueM2AtSpeed0Available { get; }
    public SZDouble StallCurrentAvailable { get; }

    /// <summary>
    /// Creates new SZDouble instances from Value and SigDigits, following the constructor's
    /// argument order, so no SZDouble instance is shared with the original.
    /// </summary>
    public SystemicDataCalculatedAtGearboxOutput Clone() => new(
        new SZDouble(RatedPowerAvailable.Value, RatedPowerAvailable.SigDigits),
        new SZDouble(RatedTorqueM2Available.Value, RatedTorqueM2Available.SigDigits),
        new SZDouble(RatedCurrentAvailable.Value, RatedCurrentAvailable.SigDigits),
        new SZDouble(TorqueM2AtSpeed0Available.Value, TorqueM2AtSpeed0Available.SigDigits),
        new SZDouble(StallCurrentAvailable.Value, StallCurrentAvailable.SigDigits)
    );

    /// <summary>
    /// Returns false for null or a different type. Otherwise it returns true only when IsEqual
    /// accepts all five pairs, checked in declaration order with an early exit on the first
    /// mismatch.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not SystemicDataCalculatedAtGearboxOutput other)
        {
            return false;
        }

        if (!RatedPowerAvailable.IsEqual(other.RatedPowerAvailable))
        {
            return false;
        }

        if (!RatedTorqueM2Available.IsEqual(other.RatedTorqueM2Available))
        {
            return false;
        }

        if (!RatedCurrentAvailable.IsEqual(other.RatedCurrentAvailable))
        {
            return false;
        }

        if (!TorqueM2AtSpeed0Available.IsEqual(other.TorqueM2AtSpeed0Available))
        {
            return false;
        }

        if (!StallCurrentAvailable.IsEqual(other.StallCurrentAvailable))
        {
            return false;
        }
        
        return true;
    }

    public override int GetHashCode()
    {
        // Begins at 17 and, for each quantity, multiplies by 23 before adding its hash. For
        // example, a first hash of 2 gives 17*23+2 = 393.
        var hash = 17;

        // Unlike the input and output classes, this one mixes its quantities in the same order as
        // Equals checks them.
        hash = hash * 23 + RatedPowerAvailable.GetHashCode();
        hash = hash * 23 + RatedTorqueM2Available.GetHashCode();
        hash = hash * 23 + RatedCurrentAvailable.GetHashCode();
        hash = hash * 23 + TorqueM2AtSpeed0Available.GetHashCode();
        hash = hash * 23 + StallCurrentAvailable.GetHashCode();
        
        return hash;
    }
}
