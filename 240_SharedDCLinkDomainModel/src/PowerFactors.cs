/*
 * Holds a continuous and a maximum power factor as an immutable, sealed pair, with value equality
 * through IsEqual and a clone that reuses both values.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainModel;

public sealed class PowerFactors : EqualityComparerBase<PowerFactors>, ICloneable<PowerFactors>
{
    public SZDouble ContinuousPowerFactor { get; }
    public SZDouble MaxPowerFactor { get; }

    public PowerFactors(SZDouble continuousPowerFactor, SZDouble maxPowerFactor)
    {
        ContinuousPowerFactor = continuousPowerFactor;
        MaxPowerFactor = maxPowerFactor;
    }

    public PowerFactors Clone()
    {
        return new PowerFactors(ContinuousPowerFactor, MaxPowerFactor);
    }

    public override bool Equals(object? obj)
    {
        // The is pattern also rejects null, so no separate null check is needed here.
        if (!(obj is PowerFactors item))
        {
            return false;
        }

        return ContinuousPowerFactor.IsEqual(item.ContinuousPowerFactor)
               && MaxPowerFactor.IsEqual(item.MaxPowerFactor);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(ContinuousPowerFactor, MaxPowerFactor);
    }
}
