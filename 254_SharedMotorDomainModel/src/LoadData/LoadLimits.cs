/*
 * Holds an optional maximum load torque and maximum load speed. Two instances are compared value
 * by value with the library's nullable double comparer. The hash sums the hashes of whichever
 * limits are present.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.LoadData;

public class LoadLimits : EqualityComparerBase<LoadLimits>
{
    public LoadLimits(double? maxLoadTorque, double? maxLoadSpeed)
    {
        MaxLoadTorque = maxLoadTorque;
        MaxLoadSpeed = maxLoadSpeed;
    }

    public double? MaxLoadTorque { get; }

    public double? MaxLoadSpeed { get; }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LoadLimits toCompare)
        {
            return false;
        }

        // IsNullableEqual is the nullable overload, so a missing limit on one side can be compared
        // with a value or a missing limit on the other.
        if (!Compare.Double.IsNullableEqual(MaxLoadTorque, toCompare.MaxLoadTorque))
        {
            return false;
        }

        if (!Compare.Double.IsNullableEqual(MaxLoadSpeed, toCompare.MaxLoadSpeed))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A missing limit adds nothing to the sum, so an instance with both limits null hashes to 0.
    /// Because addition ignores order, swapping the torque and speed values gives the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = 0;
        if (MaxLoadTorque.HasValue)
        {
             hashCode += MaxLoadTorque.GetHashCode();
        }

        if (MaxLoadSpeed.HasValue)
        {
            hashCode += MaxLoadSpeed.GetHashCode();
        }

        return hashCode;
    }
}
