/*
 * Wraps the ReassignmentTarget sequence returned by VS_GetReassignmentTargets. It follows the same
 * copy, compare and hash pattern as its input type, with each operation going through the shared
 * enumerable helpers.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainModel.Assignment;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_GetReassignmentTargets;

/// <summary>
/// Result from <see cref="VS_GetReassignmentTargets"/>.
/// </summary>
public sealed class GetReassignmentTargetsResult : ICloneable<GetReassignmentTargetsResult>, IEquatable<GetReassignmentTargetsResult>
{
    /// <inheritdoc/>
    public GetReassignmentTargetsResult Clone()
    {
        // The cloned targets are materialised into a fresh array for the copy.
        return new GetReassignmentTargetsResult() { Targets = Targets.CloneEnumerable()?.ToArray()! };
    }
    
    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
        return Equals(obj as GetReassignmentTargetsResult);
    }

    /// <inheritdoc/>
    public bool Equals(GetReassignmentTargetsResult? other)
    {
        // The same instance is equal at once; otherwise SequenceEqualSafe compares the two target
        // sequences.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null &&
               Targets.SequenceEqualSafe(other.Targets);
    }
    
    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return Targets.GetEnumerableHashCode();
    }
    
    /// <summary>
    /// Starts as an empty array, so a result built without targets holds no items rather than null.
    /// </summary>
    public IEnumerable<ReassignmentTarget> Targets { get; init; } = Array.Empty<ReassignmentTarget>();
}
