using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.LineModule;

/// <summary>
/// Line module data used when arranging the cabinet. It adds power, current, product type and
/// DC-link ratings to the base converter data, with cloning and value equality over all of them.
/// </summary>
public class LineModuleDataForArrangement :
    ConverterDataForArrangement,
    ICloneable<LineModuleDataForArrangement>, IEquatable<LineModuleDataForArrangement>
{
    /// <summary>
    /// Gets current consumption in amps.
    /// </summary>
    public double? CurrentConsumption { get; }

    /// <summary>
    /// Gets MaxPower in kW.
    /// </summary>
    public double? MaxPower { get; }

    /// <summary>
    /// Gets the Product type.
    /// </summary>
    public LineModuleProductType? ProductType { get; }

    /// <summary>
    /// Gets the DC-Link rated current in Ampere.
    /// </summary>
    public double? DcLinkRatedCurrent { get; }

    /// <summary>
    /// Gets the DC-Link current carrying capacity in Amperes.
    /// </summary>
    public int? DCLinkCurrentCarryingCapacity { get; }


    /// <summary>
    /// Initializes a new instance of the <see cref="LineModuleDataForArrangement"/> class.
    /// </summary>
    /// <param name="ratedPower">Rated power.</param>
    /// <param name="maxPower">Max power.</param>
    /// <param name="frameSize">Frame size.</param>
    /// <param name="baseTypeOrderNumber">Base type order number.</param>
    /// <param name="dimensions">Dimensions.</param>
    /// <param name="currentConsumption">Current consumption in amps.</param>
    /// <param name="productId">Product Id.</param>
    /// <param name="typeOfConstruction">Construction type.</param>
    public LineModuleDataForArrangement(
        double ratedPower,
        double? maxPower,
        string frameSize,
        string? baseTypeOrderNumber,
        ProductDimensions dimensions,
        double? currentConsumption,
        LineModuleProductType? productId,
        double? dclinkCurrent,
        TypeOfConstruction typeOfConstruction,
        int? dcLinkCurrentCarryingCapacity)
        : base(ratedPower, frameSize, baseTypeOrderNumber, dimensions, typeOfConstruction)
    {
        this.MaxPower = maxPower;
        this.CurrentConsumption = currentConsumption;
        // The productId argument is stored as ProductType.
        this.ProductType = productId;
        // The dclinkCurrent argument is stored as DcLinkRatedCurrent.
        this.DcLinkRatedCurrent = dclinkCurrent;
        this.DCLinkCurrentCarryingCapacity = dcLinkCurrentCarryingCapacity;
    }

    /// <summary>
    /// Clone of this LineModuleDataForArrangement.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public LineModuleDataForArrangement Clone()
    {
        // Nullable values and enums are copied by value. The string Clone calls return the same
        // immutable instance, and a null FrameSize, BaseTypeOrderNumber or Dimensions stays null
        // in the copy.
        return new LineModuleDataForArrangement(
            this.RatedPower,
            this.MaxPower,
            (string)this.FrameSize?.Clone(),
            (string)this.BaseTypeOrderNumber?.Clone(),
            this.Dimensions?.Clone(),
            this.CurrentConsumption,
            this.ProductType,
            this.DcLinkRatedCurrent,
            this.TypeOfConstruction,
            this.DCLinkCurrentCarryingCapacity);
    }

    public override bool Equals(object? obj)
    {
        // An object of an unrelated type becomes null through as, so the result is false.
        return this.Equals(obj as LineModuleDataForArrangement);
    }

    public bool Equals(LineModuleDataForArrangement? other)
    {
        // Doubles are compared through Double.IsEqual, not ==. Nullable Equals on ProductType does
        // not throw when it is null and treats two nulls as equal.
        return other is not null &&
               base.Equals(other) &&
               Double.IsEqual(this.CurrentConsumption, other.CurrentConsumption) &&
               Double.IsEqual(this.MaxPower, other.MaxPower) &&
               this.ProductType.Equals(other.ProductType) &&
               Double.IsEqual(this.DcLinkRatedCurrent, other.DcLinkRatedCurrent) &&
               this.DCLinkCurrentCarryingCapacity == other.DCLinkCurrentCarryingCapacity;
    }

    /// <summary>
    /// Combines the base hash with the same members that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            base.GetHashCode(),
            this.MaxPower,
            this.CurrentConsumption,
            this.ProductType,
            this.DcLinkRatedCurrent,
            this.DCLinkCurrentCarryingCapacity);
    }
}
