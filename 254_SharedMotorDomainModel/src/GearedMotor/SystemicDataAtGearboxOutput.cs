/*
 * Holds six SZDouble quantities tagged as gearbox output: rated power, rated torque M2, rated
 * speed N2, rated current, torque M2 at speed 0, and stall current. Clone rebuilds every quantity
 * as a new SZDouble from its Value and SigDigits. Equals compares all six through IsEqual, and
 * GetHashCode folds the same six into one int. SystemicData uses this class as its output part.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

// ReSharper disable once CheckNamespace
namespace Shared.Motor.DomainModel.GearedMotor;

public class SystemicDataAtGearboxOutput : EqualityComparerBase<SystemicDataAtGearboxOutput>, ICloneable<SystemicDataAtGearboxOutput>
{
    /// <summary>
    /// Nothing is checked on entry. Argument order is power, torque, speed, current, torque at
    /// speed 0, stall current, and Clone passes its copies in that same order.
    /// </summary>
    public SystemicDataAtGearboxOutput(SZDouble ratedPower, SZDouble ratedTorqueM2, SZDouble ratedSpeedN2, SZDouble ratedCurrent, SZDouble torqueM2AtSpeed0, SZDouble stallCurrent)
    {
        RatedPower = ratedPower;
        RatedTorqueM2 = ratedTorqueM2;
        RatedSpeedN2 = ratedSpeedN2;
        RatedCurrent = ratedCurrent;
        TorqueM2AtSpeed0 = torqueM2AtSpeed0;
        StallCurrent = stallCurrent;
    }

    public SZDouble RatedPower { get; }
    public SZDouble RatedTorqueM2 { get; }
    public SZDouble RatedSpeedN2 { get; }
    public SZDouble RatedCurrent { get; }
    public SZDouble TorqueM2AtSpeed0 { get; }
    public SZDouble StallCurrent { get; }

    /// <summary>
    /// Builds a fresh SZDouble for each property from Value and SigDigits only, so the clone holds
    /// no SZDouble instance shared with this object.
    /// </summary>
    public SystemicDataAtGearboxOutput Clone() => new(
        new SZDouble(RatedPower.Value, RatedPower.SigDigits),
        new SZDouble(RatedTorqueM2.Value, RatedTorqueM2.SigDigits),
        new SZDouble(RatedSpeedN2.Value, RatedSpeedN2.SigDigits),
        new SZDouble(RatedCurrent.Value, RatedCurrent.SigDigits),
        new SZDouble(TorqueM2AtSpeed0.Value, TorqueM2AtSpeed0.SigDigits),
        new SZDouble(StallCurrent.Value, StallCurrent.SigDigits)
    );

    /// <summary>
    /// Null or any other type gives false. Otherwise the six quantities are checked in declaration
    /// order, stopping at the first pair that IsEqual does not accept.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not SystemicDataAtGearboxOutput other)
        {
            return false;
        }

        if (!RatedPower.IsEqual(other.RatedPower))
        {
            return false;
        }

        if (!RatedTorqueM2.IsEqual(other.RatedTorqueM2))
        {
            return false;
        }

        if (!RatedSpeedN2.IsEqual(other.RatedSpeedN2))
        {
            return false;
        }

        if (!RatedCurrent.IsEqual(other.RatedCurrent))
        {
            return false;
        }

        if (!TorqueM2AtSpeed0.IsEqual(other.TorqueM2AtSpeed0))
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
        // Running value starts at 17; each quantity multiplies it by 23 and adds its own hash. For
        // example, a first hash of 8 gives 17*23+8 = 399.
        var hash = 17;

        hash = hash * 23 + RatedPower.GetHashCode();
        hash = hash * 23 + RatedTorqueM2.GetHashCode();
        // RatedCurrent and TorqueM2AtSpeed0 come before RatedSpeedN2 here, unlike in Equals. Only
        // the set of six must match Equals, not their order.
        hash = hash * 23 + RatedCurrent.GetHashCode();
        hash = hash * 23 + TorqueM2AtSpeed0.GetHashCode();
        hash = hash * 23 + RatedSpeedN2.GetHashCode();
        hash = hash * 23 + StallCurrent.GetHashCode();
        
        return hash;
    }
}
