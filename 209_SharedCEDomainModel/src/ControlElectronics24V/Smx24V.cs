/*
 * A leaf 24 V consumer that has only its own load and no SME list. A group therefore counts
 * nothing but its OwnConsumption. Like the other 24 V records, it is copied field by field, and a
 * null source gives empty strings and 0.0.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainModel.ControlElectronics24V;

public sealed record Smx24V : ICloneable<Smx24V>, IConsumer24V
{
    public string ControlUnitId { get; init; } = string.Empty;

    public string Id { get; init; } = string.Empty;

    public string OrderNumber { get; init; } = string.Empty;

    public string Name { get; init; } = string.Empty;

    public double OwnConsumption { get; init; }

    public Smx24V()
    {
    }

    public Smx24V(Smx24V other)
    {
        ControlUnitId = other?.ControlUnitId ?? string.Empty;
        Id = other?.Id ?? string.Empty;
        OrderNumber = other?.OrderNumber ?? string.Empty;
        Name = other?.Name ?? string.Empty;
        OwnConsumption = other?.OwnConsumption ?? 0.0;
    }

    /// <summary>
    /// `with` runs the copy constructor above. Every field is either a string or a double, so the
    /// clone is a complete copy.
    /// </summary>
    Smx24V ICloneable<Smx24V>.Clone()
    {
        return this with { };
    }

    /// <summary>
    /// Strings must match exactly, while consumption is compared through the significance comparer.
    /// </summary>
    public bool Equals(Smx24V? other)
    {
        return other is not null
            && ControlUnitId == other.ControlUnitId
            && Id == other.Id
            && OrderNumber == other.OrderNumber
            && Name == other.Name
            && Compare.Double.IsEqual(OwnConsumption, other.OwnConsumption);
    }

    public override int GetHashCode()
    {
        HashCode hash = default(HashCode);
        hash.Add(ControlUnitId);
        hash.Add(Id);
        hash.Add(OrderNumber);
        hash.Add(Name);
        hash.Add(OwnConsumption);
        return hash.ToHashCode();
    }
}
