/*
 * Immutable record carrying a capacitor module's dimensions, its two current-carrying capacities
 * and its output current as input for arrangement. Its own Equals replaces the record's generated
 * one and compares the numbers through the significance-aware double comparison instead of exact
 * equality.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;
using SiCompare = Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed record CapacitorModuleDataForArrangement
{
    public required ProductDimensions Dimensions
    {
        get;
        init;
    }

    public int CurrentCarryingCapacityDcLink
    {
        get;
        init;
    }

    public int CurrentCarryingCapacity24V
    {
        get;
        init;
    }

    public double OutputCurrent
    {
        get;
        init;
    }

    /// <summary>
    /// Null or another type gives false. The integer capacities are widened to double, so all three
    /// numbers go through the same tolerance comparison.
    /// </summary>
    public bool Equals(CapacitorModuleDataForArrangement? obj)
    {
        if (obj is not CapacitorModuleDataForArrangement other)
        {
            return false;
        }

        return Dimensions.Equals(other.Dimensions) &&
               SiCompare.Double.IsEqual(CurrentCarryingCapacityDcLink, other.CurrentCarryingCapacityDcLink) &&
               SiCompare.Double.IsEqual(CurrentCarryingCapacity24V, other.CurrentCarryingCapacity24V) &&
               SiCompare.Double.IsEqual(OutputCurrent, other.OutputCurrent);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(
            Dimensions,
            CurrentCarryingCapacityDcLink,
            CurrentCarryingCapacity24V,
            OutputCurrent);
    }
}
