/*
 * Holds three braking chopper values, the cycle time and the maximum and rated braking power, as
 * required init-only SZDouble properties. Clone copies them into a new instance. Equality compares
 * each value with the significance library's Double.IsEqual instead of ==.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public sealed class BrakingChopperData : ICloneable<BrakingChopperData>, IEquatable<BrakingChopperData>
{
    public required SZDouble BrakingChopperCycleTime { get; init; }
    public required SZDouble BrakingPowerMax { get; init; }
    public required SZDouble BrakingPowerRated { get; init; }

    public BrakingChopperData Clone()
    {
        return new BrakingChopperData
        {
            BrakingChopperCycleTime = BrakingChopperCycleTime,
            BrakingPowerMax = BrakingPowerMax,
            BrakingPowerRated = BrakingPowerRated,
        };
    }

    public override bool Equals(object obj)
    {
        if (obj is not BrakingChopperData other)
            return false;

        return Equals(other);
    }

    /// <summary>
    /// Returns false for a null other. Equals(object) delegates to this typed overload after its
    /// type check.
    /// </summary>
    public bool Equals(BrakingChopperData other)
    {
        return other != null &&
            Double.IsEqual(BrakingChopperCycleTime,
                other.BrakingChopperCycleTime) &&
            Double.IsEqual(BrakingPowerMax, other.BrakingPowerMax) &&
            Double.IsEqual(BrakingPowerRated, other.BrakingPowerRated);
    }

    public override int GetHashCode()
    {
        HashCode hash = new HashCode();
        hash.Add(BrakingChopperCycleTime);
        hash.Add(BrakingPowerMax);
        hash.Add(BrakingPowerRated);
        return hash.ToHashCode();
    }
}
