/*
 * A record that bundles axis, line module and terminal module containers, CU counts keyed by
 * internal id, encoder providers and axis terminal modules, and gives them deep cloning and
 * content-based equality. Clone rebuilds each collection as a new array or dictionary. Equals
 * compares the collections element by element, and GetHashCode combines one hash per collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.TerminalModules;

namespace Shared.CE.DomainServices.Utilization;

public sealed record UtilizationData : ICloneable<UtilizationData>
{
    public IEnumerable<ExtendedAxisPropertyContainer> AxisContainers { get; init; } = Array.Empty<ExtendedAxisPropertyContainer>();
    public IEnumerable<ExtendedLineModulePropertyContainer> LineModuleContainers { get; init; } = Array.Empty<ExtendedLineModulePropertyContainer>();
    public IEnumerable<TerminalModuleContainer> TerminalModuleContainers { get; init; } = Array.Empty<TerminalModuleContainer>();
    /// <summary>
    /// Unlike the other collections, this defaults to null rather than to an empty instance.
    /// </summary>
    public IDictionary<int, int>? NumberOfCusByInternalId { get; init; } = default;
    public IReadOnlyDictionary<string, IEncoderProviderForCu>? EncoderProviders { get; init; } = ImmutableDictionary<string, IEncoderProviderForCu>.Empty;
    public IEnumerable<TerminalModule>? AxisTerminalModules { get; init; } = Array.Empty<TerminalModule>();
    /// <summary>
    /// True when at least one line module has more than one parallel connection. False when there
    /// are none or the collection is null.
    /// </summary>
    public bool HasParallelLineModuleAssigned => this.LineModuleContainers?.Any(lm => lm.NumberOfParallelConnections > 1) ?? false;

    /// <summary>
    /// Explicit interface implementation, so Clone is reachable only through
    /// ICloneable&lt;UtilizationData&gt;. Dictionary keys and the int counts pass through
    /// unchanged, encoder providers are copied with CloneSafe, and axis terminal modules are mapped
    /// by identity into a new array.
    /// </summary>
    UtilizationData ICloneable<UtilizationData>.Clone()
    {
        return new()
        {
            AxisContainers =  this.AxisContainers.CloneEnumerable()?.ToArray(),
            LineModuleContainers =  this.LineModuleContainers.CloneEnumerable()?.ToArray(),
            TerminalModuleContainers =  this.TerminalModuleContainers.CloneEnumerable()?.ToArray(),
            NumberOfCusByInternalId = this.NumberOfCusByInternalId.CloneDictionary(x => x, y => y),
            EncoderProviders = this.EncoderProviders?.CloneReadOnlyDictionary(x => x, y => y.CloneSafe()),
            AxisTerminalModules = this.AxisTerminalModules.CloneEnumerable(x => x)?.ToArray()
        };
    }

    /// <summary>
    /// Replaces the record's generated equality, which would compare collection references, with
    /// in-order element comparison. Sequences holding the same items in a different order are
    /// unequal.
    /// </summary>
    public bool Equals(UtilizationData? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;

        return AxisContainers.SequenceEqualSafe(other.AxisContainers)
               && LineModuleContainers.SequenceEqualSafe(other.LineModuleContainers)
               && TerminalModuleContainers.SequenceEqualSafe(other.TerminalModuleContainers)
               && NumberOfCusByInternalId.DictionariesEqual(other.NumberOfCusByInternalId)
               && EncoderProviders.ReadOnlyDictionariesEqual(other.EncoderProviders) 
               && AxisTerminalModules.SequenceEqualSafe(other.AxisTerminalModules);
    }

    /// <summary>
    /// Hashes the same six collections that Equals compares, so equal instances produce equal
    /// hashes.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(AxisContainers.GetEnumerableHashCode());
        hash.Add(LineModuleContainers.GetEnumerableHashCode());
        hash.Add(TerminalModuleContainers.GetEnumerableHashCode());
        hash.Add(NumberOfCusByInternalId.GetEnumerableHashCode());
        hash.Add(EncoderProviders.GetEnumerableHashCode());
        hash.Add(AxisTerminalModules.GetEnumerableHashCode());
        return hash.ToHashCode();
    }
}
