/*
 * Holds six SZDouble quantities tagged as gearbox input: rated power, rated torque M1, rated speed
 * N1, rated current, torque M1 at speed 0, and stall current. Clone rebuilds each quantity as a
 * new SZDouble from its Value and SigDigits. Equals compares all six with IsEqual, and GetHashCode
 * folds the same six into one int. SystemicData uses this class as its input part.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

// ReSharper disable once CheckNamespace
namespace Shared.Motor.DomainModel.GearedMotor;

public class SystemicDataAtGearboxInput : EqualityComparerBase<SystemicDataAtGearboxInput>, ICloneable<SystemicDataAtGearboxInput>
{
    /// <summary>
    /// Values are stored without any check, in the order power, torque, speed, current, torque at
    /// speed 0, stall current, which positional callers must follow.
    /// </summary>
    public SystemicDataAtGearboxInput(SZDouble ratedPower, SZDouble ratedTorqueM1, SZDouble ratedSpeedN1, SZDouble ratedCurrent, SZDouble torqueM1AtSpeed0, SZDouble stallCurrent)
    {
        RatedPower = ratedPower;
        RatedTorqueM1 = ratedTorqueM1;
        RatedSpeedN1 = ratedSpeedN1;
        RatedCurrent = ratedCurrent;
        TorqueM1AtSpeed0 = torqueM1AtSpeed0;
        StallCurrent = stallCurrent;
    }

    public SZDouble RatedPower { get; }
    public SZDouble RatedTorqueM1 { get; }
    public SZDouble RatedSpeedN1 { get; }
    public SZDouble RatedCurrent { get; }
    public SZDouble TorqueM1AtSpeed0 { get; }
    public SZDouble StallCurrent { get; }

    /// <summary>
    /// Each new SZDouble is built from Value and SigDigits alone, in the same order the constructor
    /// expects, so the clone never shares an SZDouble instance with the original.
    /// </summary>
    public SystemicDataAtGearboxInput Clone() => new(
        new SZDouble(RatedPower.Value, RatedPower.SigDigits),
        new SZDouble(RatedTorqueM1.Value, RatedTorqueM1.SigDigits),
        new SZDouble(RatedSpeedN1.Value, RatedSpeedN1.SigDigits),
        new SZDouble(RatedCurrent.Value, RatedCurrent.SigDigits),
        new SZDouble(TorqueM1AtSpeed0.Value, TorqueM1AtSpeed0.SigDigits),
        new SZDouble(StallCurrent.Value, StallCurrent.SigDigits)
    );
    
    /// <summary>
    /// Returns false for null or another type. Otherwise it checks the six quantities in
    /// declaration order and returns false at the first pair that IsEqual rejects.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not SystemicDataAtGearboxInput other)
        {
            return false;
        }

        if (!RatedPower.IsEqual(other.RatedPower))
        {
            return false;
        }

        if (!RatedTorqueM1.IsEqual(other.RatedTorqueM1))
        {
            return false;
        }

        if (!RatedSpeedN1.IsEqual(other.RatedSpeedN1))
        {
            return false;
        }

        if (!RatedCurrent.IsEqual(other.RatedCurrent))
        {
            return false;
        }

        if (!TorqueM1AtSpeed0.IsEqual(other.TorqueM1AtSpeed0))
        {
            return false;
        }

        if (!StallCurrent.IsEqual(other.StallCurrent))
        {
            return false;
        }
        
        return true;
    }

    public override int GetHashCode()
    {
        // Starts at 17 and, for each quantity, multiplies by 23 and then adds its hash. For
        // example, a first hash of 5 gives 17*23+5 = 396.
        var hash = 17;

        hash = hash * 23 + RatedPower.GetHashCode();
        hash = hash * 23 + RatedTorqueM1.GetHashCode();
        // RatedCurrent and TorqueM1AtSpeed0 are mixed in before RatedSpeedN1, unlike in Equals.
        // The set of six is the same, which is what keeps the hash in line with Equals.
        hash = hash * 23 + RatedCurrent.GetHashCode();
        hash = hash * 23 + TorqueM1AtSpeed0.GetHashCode();
        hash = hash * 23 + RatedSpeedN1.GetHashCode();
        hash = hash * 23 + StallCurrent.GetHashCode();
        
        return hash;
    }
}
