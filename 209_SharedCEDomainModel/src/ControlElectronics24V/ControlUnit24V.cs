/*
 * A control unit's 24 V own consumption together with the SMEs attached to it. The SMEs are held
 * as a read-only list so that ISub24VConsumerHolderExtensions can add up their load. Copying,
 * cloning and equality follow the same pattern as the other 24 V records.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainModel.ControlElectronics24V;

public sealed record ControlUnit24V : ICloneable<ControlUnit24V>, IConsumer24V, ISub24VConsumerHolder
{
    public string Id { get; init; } = string.Empty;

    public int InternalId { get; init; }

    public string Name { get; init; } = string.Empty;

    public double OwnConsumption { get; init; }

    public IReadOnlyList<Smx24V> Smes { get; init; } = Array.Empty<Smx24V>();

    public ControlUnit24V()
    {
    }

    /// <summary>
    /// If the source is null, or its Smes is null, the clone ends up with an empty array instead of
    /// null. Otherwise each SME is cloned through CloneEnumerable, and the result is materialized
    /// with ToArray so that later enumeration does not repeat the cloning.
    /// </summary>
    public ControlUnit24V(ControlUnit24V other)
    {
        Id = other?.Id ?? string.Empty;
        InternalId = other?.InternalId ?? 0;
        Name = other?.Name ?? string.Empty;
        OwnConsumption = other?.OwnConsumption ?? 0.0;
        Smx24V[] array;
        if (other == null)
        {
            array = null;
        }
        else
        {
            IEnumerable<Smx24V> enumerable = other.Smes?.CloneEnumerable();
            array = enumerable?.ToArray();
        }
        Smes = array ?? Array.Empty<Smx24V>();
    }

    ControlUnit24V ICloneable<ControlUnit24V>.Clone()
    {
        return this with { };
    }

    /// <summary>
    /// OwnConsumption is compared through the significance comparer. The SMEs must be equal element
    /// by element, in the same order.
    /// </summary>
    public bool Equals(ControlUnit24V? other)
    {
        return other is not null
            && Id == other.Id
            && InternalId == other.InternalId
            && Name == other.Name
            && Compare.Double.IsEqual(OwnConsumption, other.OwnConsumption)
            && ObjectExtensions.SequenceEqualSafe(Smes, other.Smes);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Id, InternalId, Name, OwnConsumption, ObjectExtensions.GetEnumerableHashCode(Smes));
    }
}
