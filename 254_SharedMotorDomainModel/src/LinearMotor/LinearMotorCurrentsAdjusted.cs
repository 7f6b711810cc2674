/*
 * Holds an adjusted rated current and maximum current for a linear motor, either of which may be
 * null, with value equality through the library's double comparer and a copying Clone.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.LinearMotor;

public class LinearMotorCurrentsAdjusted : EqualityComparerBase<LinearMotorCurrentsAdjusted>, ICloneable<LinearMotorCurrentsAdjusted>
{
    public LinearMotorCurrentsAdjusted(double? ratedCurrent, double? maxCurrent)
    {
        RatedCurrent = ratedCurrent;
        MaxCurrent = maxCurrent;
    }
    public double? RatedCurrent { get; }
    public double? MaxCurrent { get; }
    
    public LinearMotorCurrentsAdjusted Clone()
    {
        return new LinearMotorCurrentsAdjusted(RatedCurrent, MaxCurrent);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LinearMotorCurrentsAdjusted toCompare)
        {
            return false;
        }

        // Compare.Double.IsEqual is used on the nullable values instead of ==, so whether a null
        // current matches another null current rests on that comparer.
        if (!Compare.Double.IsEqual(RatedCurrent, toCompare.RatedCurrent))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxCurrent, toCompare.MaxCurrent))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(RatedCurrent, MaxCurrent);
    }
}
