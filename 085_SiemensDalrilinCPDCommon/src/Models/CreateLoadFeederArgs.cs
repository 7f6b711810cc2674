using Cyravex.Plugin;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Common.Models;

/// <summary>
/// Arguments for creating a new load feeder. <br />
/// </summary>
/// <remarks>
/// .ctor<br/>
/// <para><paramref name="infeedGroup"/> - The group that will be used as infeed for the load feeder.</para>
/// <para><paramref name="source"/> - The source describes the origin from which the load feeder creation is triggered (e.g. "CableDimensioning" or "Constraints").</para>
/// <para><paramref name="electricalLoadType" /> - The electrical load type (e.g. "Drive" or "Direct_Start").</para>
/// <para><paramref name="navigationTarget" /> - The navigation target.</para>
/// </remarks>
public sealed class CreateLoadFeederArgs(IReadOnlyGroup infeedGroup, string source, CpdElectricalLoadType electricalLoadType, NavigationTarget navigationTarget = NavigationTarget.None) : IEquatable<CreateLoadFeederArgs>
{
    /// <summary>
    /// The group that will be used as infeed for the load feeder.
    /// </summary>
    public IReadOnlyGroup InfeedGroup { get; } = infeedGroup;

    /// <summary>
    /// The source describes the origin from which the load feeder creation is triggered (e.g. "CableDimensioning" or "Constraints").
    /// </summary>
    public string Source { get; } = source;

    /// <summary>
    /// The electrical load type (e.g. "Drive" or "Direct_Start").
    /// </summary>
    public CpdElectricalLoadType ElectricalLoadType { get; } = electricalLoadType;

    /// <summary>
    /// The navigation target.
    /// </summary>
    public NavigationTarget NavigationTarget { get; set; } = navigationTarget;

    /// <summary>
    /// Any object that is not a CreateLoadFeederArgs casts to null and so compares unequal.
    /// </summary>
    public override bool Equals(object? obj) => Equals(obj as CreateLoadFeederArgs);
    public bool Equals(CreateLoadFeederArgs? other)
    {
        if (other is null)
        {
            return false;
        }

        // The default comparer accepts a null InfeedGroup and uses the group's own equality.
        // Source compares ordinally and case-sensitively, so "Constraints" and "constraints"
        // differ.
        return EqualityComparer<IReadOnlyGroup>.Default.Equals(InfeedGroup, other.InfeedGroup)
                && Source == other.Source
                && ElectricalLoadType == other.ElectricalLoadType
                && NavigationTarget == other.NavigationTarget
                ;
    }
    /// <summary>
    /// NavigationTarget is settable yet part of the hash, so changing it while the instance is a
    /// dictionary key or set member leaves that entry unfindable.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(InfeedGroup, Source, ElectricalLoadType, NavigationTarget);
}
