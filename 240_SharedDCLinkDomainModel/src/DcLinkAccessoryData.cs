/*
 * Describes one DC link accessory: order number, options, series, an optional current-carrying
 * capacity, optional dimensions and a description, all fixed at construction. Clone copies the
 * values into a new instance. The typed Equals compares the strings ordinally and the three
 * dimensions through the IsEqual extension from the Significance compare library rather than with
 * ==, while GetHashCode combines the raw values.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel;

public class DcLinkAccessoryData(
    string orderNumber,
    string shortOptions,
    string seriesName,
    int? currentCarryingCapacity,
    SZDouble? width,
    SZDouble? height,
    SZDouble? depth,
    string description)
    : ICloneable<DcLinkAccessoryData>, IEquatable<DcLinkAccessoryData>
{
    public string OrderNumber { get; } = orderNumber;
    public string ShortOptions { get; } = shortOptions;
    public string SeriesName { get; } = seriesName;
    public int? CurrentCarryingCapacity { get; } = currentCarryingCapacity;
    public SZDouble? Width { get; } = width;
    public SZDouble? Height { get; } = height;
    public SZDouble? Depth { get; } = depth;
    public string Description { get; } = description;

    public DcLinkAccessoryData Clone()
    {
        return new DcLinkAccessoryData(
            OrderNumber,
            ShortOptions,
            SeriesName,
            CurrentCarryingCapacity,
            Width,
            Height,
            Depth,
            Description);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // An object of another type becomes null through the as cast, which the typed Equals
        // rejects on its first condition.
        return Equals(obj as DcLinkAccessoryData);
    }
    
    /// <summary>
    /// CurrentCarryingCapacity is int?, so two nulls match and null never matches a number;
    /// string.Equals treats two null strings as equal and is case-sensitive.
    /// </summary>
    public bool Equals(DcLinkAccessoryData? other)
        => other != null
           && string.Equals(OrderNumber, other.OrderNumber)
           && string.Equals(ShortOptions, other.ShortOptions)
           && string.Equals(SeriesName, other.SeriesName)
           && CurrentCarryingCapacity == other.CurrentCarryingCapacity
           && Width.IsEqual(other.Width)
           && Height.IsEqual(other.Height)
           && Depth.IsEqual(other.Depth)
           && string.Equals(Description, other.Description);

    public override int GetHashCode()
    {
        return HashCode.Combine(OrderNumber, ShortOptions, SeriesName, CurrentCarryingCapacity, Width, Height, Depth, Description);
    }
}
