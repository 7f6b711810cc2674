/*
 * Carries the braking module values an arrangement needs: dimensions, DC link current carrying
 * capacity, construction type, and optional continuous power, resistance and current consumption,
 * all read-only after construction. Clone deep-copies the dimensions, and equality compares the
 * nullable doubles with a significance-based comparison rather than exact ==.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

using System;

namespace Shared.DCLink.DomainModel.Arrangement;

public class BrakingModuleDataForArrangement : ICloneable<BrakingModuleDataForArrangement> , IEquatable<BrakingModuleDataForArrangement>
{
    public ProductDimensions Dimensions { get; }

    public int? DCLinkCurrentCarryingCapacity { get; }
    public TypeOfConstruction TypeOfConstruction { get; }
    public double? ContinuousPower { get; }
    public double? Resistance { get; }
    public double? CurrentConsumption { get; }

    /// <summary>
    /// The power argument is stored as ContinuousPower; no argument is checked, so a null
    /// dimensions object only fails later in Clone, Equals or GetHashCode.
    /// </summary>
    public BrakingModuleDataForArrangement(ProductDimensions dimensions, int? dcLinkCurrentCarryingCapacity, TypeOfConstruction typeOfConstruction, double? power, double? resistance,
        double? currentConsumption)
    {
        Dimensions = dimensions;
        DCLinkCurrentCarryingCapacity = dcLinkCurrentCarryingCapacity;
        TypeOfConstruction = typeOfConstruction;
        ContinuousPower = power;
        Resistance = resistance;
        CurrentConsumption = currentConsumption;
    }

    public BrakingModuleDataForArrangement Clone()
    {
        return new BrakingModuleDataForArrangement(Dimensions.Clone(), DCLinkCurrentCarryingCapacity, TypeOfConstruction, ContinuousPower, Resistance, CurrentConsumption);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as BrakingModuleDataForArrangement);
    }

    /// <summary>
    /// The nullable int and the enum compare exactly, while the three doubles go through
    /// Compare.Double.IsEqual, so values differing only beyond the significance it applies count as
    /// equal.
    /// </summary>
    public bool Equals(BrakingModuleDataForArrangement? other)
    {
        return other is not null
            && Dimensions.Equals(other.Dimensions)
            && this.DCLinkCurrentCarryingCapacity.Equals(other.DCLinkCurrentCarryingCapacity)
            && TypeOfConstruction.Equals(other.TypeOfConstruction)
            && Siemens.Sizer.Significance.Compare.Double.IsEqual(ContinuousPower, other.ContinuousPower)
            && Siemens.Sizer.Significance.Compare.Double.IsEqual(Resistance, other.Resistance)
            && Siemens.Sizer.Significance.Compare.Double.IsEqual(CurrentConsumption, other.CurrentConsumption);
    }

    public override int GetHashCode()
    {
        // Combines the same six values that Equals compares.
        return HashCode.Combine(Dimensions.GetHashCode(), DCLinkCurrentCarryingCapacity.GetHashCode(), TypeOfConstruction.GetHashCode(), ContinuousPower.GetHashCode(), Resistance.GetHashCode(), CurrentConsumption);
    }
}
