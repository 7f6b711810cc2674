/*
 * Holds the data of one capacitor module as fourteen values fixed by the primary constructor and
 * exposed through get-only properties, so an instance cannot change after it is built. Clone
 * rebuilds an instance from those same values. Equals and GetHashCode both walk all fourteen
 * properties in the same order, so a clone compares equal to its source.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.DCLink.DomainModel;

/// <summary>
/// Sealed, so no subclass can add state that Equals would ignore; the primary-constructor
/// parameters are used only to initialize the properties below.
/// </summary>
public sealed class CapacitorModuleData(
    string orderNumber,
    string shortOptions,
    string productName,
    SZDouble? capacitance,
    SZDouble? powerLoss,
    int dcLinkCurrentCarryingCapacity,
    int currentCarryingCapacity24V,
    int currentConsumption24V,
    SZDouble? width,
    SZDouble? height,
    SZDouble? depth,
    string productDescription,
    string installation,
    string type)
    : ICloneable<CapacitorModuleData>, IEquatable<CapacitorModuleData>
{
    public string OrderNumber { get; } = orderNumber;
    public string ShortOptions { get; } = shortOptions;
    public string ProductName { get; } = productName;
    public SZDouble? Capacitance { get; } = capacitance;
    public SZDouble? PowerLoss { get; } = powerLoss;
    public int DcLinkCurrentCarryingCapacity { get; } = dcLinkCurrentCarryingCapacity;
    public int CurrentCarryingCapacity24V { get; } = currentCarryingCapacity24V;
    public int CurrentConsumption24V { get; } = currentConsumption24V;
    public SZDouble? Width { get; } = width;
    public SZDouble? Height { get; } = height;
    public SZDouble? Depth { get; } = depth;
    public string ProductDescription { get; } = productDescription;
    public string Installation { get; } = installation;
    public string Type { get; } = type;

    /// <summary>
    /// Passes every current property value back through the constructor, so the copy is equal to
    /// the original under Equals; any reference-typed value is shared with the original rather than
    /// duplicated.
    /// </summary>
    public CapacitorModuleData Clone()
    {
        return new CapacitorModuleData(
            OrderNumber,
            ShortOptions,
            ProductName,
            Capacitance,
            PowerLoss,
            DcLinkCurrentCarryingCapacity,
            CurrentCarryingCapacity24V,
            CurrentConsumption24V,
            Width,
            Height,
            Depth,
            ProductDescription,
            Installation,
            Type);
    }

    public override bool Equals(object? obj)
    {
        // If parameter is null return false.
        if (obj == null)
        {
            return false;
        }

        // If passed object is the same reference, they are equal
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // If parameter cannot be cast to CapacitorModuleData return false.
        return Equals(obj as CapacitorModuleData);
    }

    public bool Equals(CapacitorModuleData? other)
    {
        // If parameter(other) is null return false.
        if (other == null)
            return false;

        // Strings are compared with ==, which is ordinal and case-sensitive, so order numbers that
        // differ only in letter case are unequal; the SZDouble? values use whatever == that type
        // defines, and the three int values must match exactly.
        return OrderNumber == other.OrderNumber
               && ShortOptions == other.ShortOptions
               && ProductName == other.ProductName
               && Capacitance == other.Capacitance
               && PowerLoss == other.PowerLoss
               && DcLinkCurrentCarryingCapacity == other.DcLinkCurrentCarryingCapacity
               && CurrentCarryingCapacity24V == other.CurrentCarryingCapacity24V
               && CurrentConsumption24V == other.CurrentConsumption24V
               && Width == other.Width
               && Height == other.Height
               && Depth == other.Depth
               && ProductDescription == other.ProductDescription
               && Installation == other.Installation
               && Type == other.Type;
    }

    /// <summary>
    /// Feeds the same fourteen values that Equals compares into HashCode one by one; HashCode.Add
    /// accepts a null string or null value.
    /// </summary>
    public override int GetHashCode()
    {
        var hc = new HashCode();
        hc.Add(OrderNumber);
        hc.Add(ShortOptions);
        hc.Add(ProductName);
        hc.Add(Capacitance);
        hc.Add(PowerLoss);
        hc.Add(DcLinkCurrentCarryingCapacity);
        hc.Add(CurrentCarryingCapacity24V);
        hc.Add(CurrentConsumption24V);
        hc.Add(Width);
        hc.Add(Height);
        hc.Add(Depth);
        hc.Add(ProductDescription);
        hc.Add(Installation);
        hc.Add(Type);

        return hc.ToHashCode();
    }
}
