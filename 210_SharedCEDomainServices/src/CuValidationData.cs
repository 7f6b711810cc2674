namespace Shared.CE.DomainServices;

using System;
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.CE.DomainServices.Utilization;

/// <summary>
/// Represents validation data for control units, including configuration and component containers.
/// </summary>
public sealed record CuValidationData : ICloneable<CuValidationData>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CuValidationData"/> class.
    /// </summary>
    public CuValidationData()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CuValidationData"/> class as a copy of another instance.
    /// </summary>
    /// <param name="other">An instance of <see cref="CuValidationData"/> to copy.</param>
    public CuValidationData(CuValidationData other)
    {
        // A null source leaves every collection and reference property null rather than empty, and
        // the selected control unit id falls back to zero.
        this.AxisContainers = other?.AxisContainers?.CloneEnumerable()?.ToArray();
        this.LineModuleContainers = other?.LineModuleContainers?.CloneEnumerable()?.ToArray();
        this.TerminalModuleContainers = other?.TerminalModuleContainers?.CloneEnumerable()?.ToArray();
        this.ConfigurationEngineServiceInput = other?.ConfigurationEngineServiceInput?.Clone();
        this.SelectedCuInternalId = other?.SelectedCuInternalId ?? 0;
        // Keys and counts are ints, so the identity selectors produce an independent dictionary
        // with the same entries.
        this.NumberOfCusByInternalId = other?.NumberOfCusByInternalId?.CloneDictionary(x => x, y => y);
        this.EncoderProviders = other?.EncoderProviders?.CloneReadOnlyDictionary(x => x, y => y.CloneSafe());
        // The identity selector copies the sequence into a new array but shares the terminal
        // module instances with the source.
        this.AxisTerminalModules = other?.AxisTerminalModules
            ?.CloneEnumerable(x => x)?.ToArray();
        this.UtilizationData = other?.UtilizationData?.CloneSafe();
    }

    /// <summary>
    /// Gets the collection of axis containers with extended properties.
    /// </summary>
    public IEnumerable<ExtendedAxisPropertyContainer> AxisContainers { get; init; }

    /// <summary>
    /// Gets the collection of extended line module property containers.
    /// </summary>
    public IEnumerable<ExtendedLineModulePropertyContainer> LineModuleContainers { get; init; }

    /// <summary>
    /// Gets the collection of terminal module containers.
    /// </summary>
    public IEnumerable<TerminalModuleContainer> TerminalModuleContainers { get; init; }

    /// <summary>
    /// Gets or initializes the configuration engine service input.
    /// </summary>
    public ConfigurationEngineServiceInput ConfigurationEngineServiceInput { get; init; }

    /// <summary>
    /// Gets the internal identifier of the selected control unit.
    /// </summary>
    public int SelectedCuInternalId { get; init; }

    /// <summary>
    /// Gets the dictionary mapping control unit internal IDs to the number of CUs.
    /// </summary>
    public IDictionary<int, int> NumberOfCusByInternalId { get; init; }

    /// <summary>
    /// Gets the dictionary mapping item IDs to encoder providers for CUs.
    /// </summary>
    public IReadOnlyDictionary<string, IEncoderProviderForCu> EncoderProviders { get; init; }

    /// <summary>
    /// Gets the collection of axis terminal module types.
    /// </summary>
    public IEnumerable<TerminalModule> AxisTerminalModules { get; init; }

    /// <summary>
    /// Gets the utilization data for the drive system.
    /// </summary>
    public UtilizationData UtilizationData { get; init; }

    /// <inheritdoc/>
    CuValidationData ICloneable<CuValidationData>.Clone()
    {
        // This is a shallow copy: the new record shares every collection and nested object with
        // this one, unlike the copy constructor, which clones them.
        return this with { };
    }

    /// <inheritdoc/>
    public bool Equals(CuValidationData other)
    {
        // Same-reference check skips the element-by-element comparison of all collections.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Collections are compared by content in their order, so the same axes in a different
        // order make the records unequal; dictionaries go through a dedicated comparison.
        return other is not null
            && ObjectExtensions.SequenceEqualSafe(this.AxisContainers, other.AxisContainers)
            && ObjectExtensions.SequenceEqualSafe(this.LineModuleContainers, other.LineModuleContainers)
            && ObjectExtensions.SequenceEqualSafe(this.TerminalModuleContainers, other.TerminalModuleContainers)
            && EqualityComparer<ConfigurationEngineServiceInput>.Default.Equals(this.ConfigurationEngineServiceInput, other.ConfigurationEngineServiceInput)
            && this.SelectedCuInternalId == other.SelectedCuInternalId
            && ObjectExtensions.DictionariesEqual(this.NumberOfCusByInternalId, other.NumberOfCusByInternalId)
            && ObjectExtensions.ReadOnlyDictionariesEqual(this.EncoderProviders, other.EncoderProviders)
            && ObjectExtensions.SequenceEqualSafe(this.AxisTerminalModules, other.AxisTerminalModules)
            && EqualityComparer<UtilizationData>.Default.Equals(this.UtilizationData, other.UtilizationData);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        // Collections are hashed by content to stay consistent with the content-based Equals;
        // hashing the references would give equal records different hash codes.
        hash.Add(ObjectExtensions.GetEnumerableHashCode(this.AxisContainers));
        hash.Add(ObjectExtensions.GetEnumerableHashCode(this.LineModuleContainers));
        hash.Add(ObjectExtensions.GetEnumerableHashCode(this.TerminalModuleContainers));
        hash.Add(this.ConfigurationEngineServiceInput);
        hash.Add(this.SelectedCuInternalId);
        // The type argument is written out so both dictionaries are hashed as sequences of
        // key-value pairs.
        hash.Add(ObjectExtensions.GetEnumerableHashCode<KeyValuePair<int, int>>(this.NumberOfCusByInternalId));
        hash.Add(ObjectExtensions.GetEnumerableHashCode<KeyValuePair<string, IEncoderProviderForCu>>(this.EncoderProviders));
        hash.Add(ObjectExtensions.GetEnumerableHashCode(this.AxisTerminalModules));
        hash.Add(this.UtilizationData);
        return hash.ToHashCode();
    }
}
