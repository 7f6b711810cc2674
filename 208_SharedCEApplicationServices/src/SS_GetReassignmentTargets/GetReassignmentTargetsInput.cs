/*
 * Wraps the sequence of CuReassignmentData that is passed to VS_GetReassignmentTargets. It copies,
 * compares and hashes that sequence through the shared enumerable helpers rather than by
 * reference.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainServices;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_GetReassignmentTargets;

/// <summary>
/// Input parameters for <see cref="VS_GetReassignmentTargets"/>.
/// </summary>
/// <paramref name="ControlUnits">A collection of <see cref="CuReassignmentData"/> objects.</paramref>
public sealed class GetReassignmentTargetsInput : ICloneable<GetReassignmentTargetsInput>, IEquatable<GetReassignmentTargetsInput>
{
    /// <inheritdoc/>
    public GetReassignmentTargetsInput Clone()
    {
        // ToArray gives the copy its own array holding the cloned items.
        return new GetReassignmentTargetsInput { ControlUnits = ControlUnits.CloneEnumerable()?.ToArray()! };
    }
    
    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
        return Equals(obj as GetReassignmentTargetsInput);
    }

    /// <inheritdoc/>
    public bool Equals(GetReassignmentTargetsInput? other)
    {
        // The same instance is equal to itself without walking the sequence.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null &&
               ControlUnits.SequenceEqualSafe(other.ControlUnits);
    }
    
    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return ControlUnits.GetEnumerableHashCode();
    }
    /// <summary>
    /// Defaults to an empty array, so an instance created without an initializer holds no items
    /// rather than null.
    /// </summary>
    public IEnumerable<CuReassignmentData> ControlUnits { get; init; } = Array.Empty<CuReassignmentData>();
}
