/*
 * Holds one selectable portfolio option. To the base name, series ids and checked flag it adds a
 * nullable value range, certificates, a supply system, a display order and manufacturer data. Only
 * the range can change after construction, through UpdateRange; the constructor fixes every other
 * property. Equals compares every stored value, GetObjectData writes the same values under their
 * property names, and Clone rebuilds an instance from the current values, including any range set
 * by UpdateRange.
 */
namespace Shared.Axis.DomainModel;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public sealed class PossibleOption : PossibleOptionBase, ICloneable<PossibleOption>, IEquatable<PossibleOption>
{
    /// <summary>
    /// The setter is private, so UpdateRange is the only writer besides the constructor; MaxRange
    /// follows the same rule.
    /// </summary>
    public double? MinRange { get; private set; }

    public double? MaxRange { get; private set; }

    public string Certificates { get; }

    public string StandardSupplySystem { get; }

    public int ProductOrder { get; }

    public bool IsSiemens { get; }

    public string ManufacturerName { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="PossibleOption"/> class.
    /// </summary>
    /// <param name="name">option Name</param>
    /// <param name="seriesIds">selected series ids</param>
    /// <param name="minRange">option min value</param>
    /// <param name="maxRange">option max value</param>
    /// <param name="certificates">The underlying certificates.</param>
    /// <param name="standardSupplySystem">StandardSupplySystem.</param>
    /// <param name="isChecked">value whether option is checked.</param>
    /// <param name="productOrder">ProductOrder.</param>
    /// <param name="isSiemens">Value whether the manufacturer is the in-house one.</param>
    /// <param name="manufacturerName">ManufacturerName.</param>
    public PossibleOption(
        string name,
        IReadOnlyList<int> seriesIds,
        double? minRange,
        double? maxRange,
        string certificates,
        string standardSupplySystem,
        bool isChecked,
        int productOrder,
        bool isSiemens,
        string manufacturerName)
        : base(name, seriesIds, isChecked)
    {
        this.MaxRange = maxRange;
        this.MinRange = minRange;

        this.Certificates = certificates;
        this.StandardSupplySystem = standardSupplySystem;
        this.ProductOrder = productOrder;
        this.IsSiemens = isSiemens;
        this.ManufacturerName = manufacturerName;
    }

    /// <summary>
    /// Replaces both bounds together and stores them as given. Either may be null, and no ordering
    /// between them is enforced. Because the range takes part in Equals and GetHashCode, updating
    /// an instance while it sits in a hashed collection leaves it under its old hash.
    /// </summary>
    public void UpdateRange(double? minRange, double? maxRange)
    {
        this.MaxRange = maxRange;
        this.MinRange = minRange;
    }

    public void GetObjectData(SerializationInfo info)
    {
        info.AddValue("IsChecked", this.IsChecked, typeof(bool));
        // The recorded type is the list's runtime type. When SeriesIds is null it falls back to
        // IReadOnlyList<int>, so AddValue still gets a type.
        info.AddValue("SeriesIds", this.SeriesIds, this.SeriesIds?.GetType() ?? typeof(IReadOnlyList<int>));
        info.AddValue("Name", this.Name, typeof(string));
        info.AddValue("MinRange", this.MinRange, typeof(double?));
        info.AddValue("MaxRange", this.MaxRange, typeof(double?));
        info.AddValue("Certificates", this.Certificates, typeof(string));
        info.AddValue("StandardSupplySystem", this.StandardSupplySystem, typeof(string));
        info.AddValue("ProductOrder", this.ProductOrder, typeof(int));
        info.AddValue("IsSiemens", this.IsSiemens, typeof(bool));
        info.AddValue("ManufacturerName", this.ManufacturerName, typeof(string));
    }

    public override bool Equals(object? obj)
    {
        return
            this.Equals(obj as PossibleOption);
    }

    public bool Equals(PossibleOption? other)
    {
        // Lifted == on the nullable ranges treats two nulls as equal and null against a number as
        // unequal. A NaN bound makes an option unequal even to itself.
        return other != null
            && this.IsChecked == other.IsChecked
            && this.SeriesIds.SequenceEqualSafe(other.SeriesIds)
            && this.Name == other.Name
            && this.MinRange == other.MinRange
            && this.MaxRange == other.MaxRange
            && this.Certificates == other.Certificates
            && this.StandardSupplySystem == other.StandardSupplySystem
            && this.ProductOrder == other.ProductOrder
            && this.IsSiemens == other.IsSiemens
            && this.ManufacturerName == other.ManufacturerName;
    }

    public override int GetHashCode()
    {
        // ProductOrder is left out of the hash. This keeps the hash consistent with Equals, since
        // equal options still hash alike, but options that differ only in order collide.
        var hash = new HashCode();

        hash.Add(this.IsChecked);
        hash.Add(this.SeriesIds.GetEnumerableHashCode());
        hash.Add(this.Name);
        hash.Add(this.MinRange);
        hash.Add(this.MaxRange);
        hash.Add(this.Certificates);
        hash.Add(this.StandardSupplySystem);
        hash.Add(this.IsSiemens);
        hash.Add(this.ManufacturerName);

        return hash.ToHashCode();
    }

    /// <summary>
    /// Passes the current range values, so a clone taken after UpdateRange carries the updated
    /// bounds.
    /// </summary>
    public PossibleOption Clone() => new(
        name: this.Name,
        seriesIds: this.SeriesIds,
        minRange: this.MinRange,
        maxRange: this.MaxRange,
        certificates: this.Certificates,
        standardSupplySystem: this.StandardSupplySystem,
        isChecked: this.IsChecked,
        productOrder: this.ProductOrder,
        isSiemens: this.IsSiemens,
        manufacturerName: this.ManufacturerName);
}
