using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Assignment;
using Shared.Common.DomainModel;

namespace Desktop.CE.UI.Backend.Models;

/// <summary>
/// Arrangement of drive objects.
/// </summary>
public sealed record DriveObjectArrangement
{
    /// <summary>
    /// All line modules
    /// </summary>
    public required LineModuleAssignmentInfo[] LineModules { get; init; } = [];

    /// <summary>
    /// All axes
    /// </summary>
    public required ControlUnitAxisAssignmentInfo[] Axes { get; init; } = [];

    /// <summary>
    /// DmmGroups
    /// </summary>
    public required IEnumerable<ControlUnitAxisAssignmentInfo>[] DmmGroups { get; init; } = [];

    /// <summary>
    /// All internal combi control units
    /// </summary>
    public required ControlUnitAssignmentInfo[] CombiInternal { get; init; } = [];

    /// <summary>
    /// Combi expansion modules
    /// </summary>
    public required IEnumerable<ControlUnitAxisAssignmentInfo>[] CombiExpansion { get; init; } = [];

    /// <summary>
    /// Compares the contents of both arrangements element by element.
    /// </summary>
    public bool Equals(DriveObjectArrangement? other)
    {
        // The same instance is always equal to itself, so the element-by-element comparisons below
        // are skipped.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Each collection must match in length and in element order. The axis groups are nested
        // sequences, so each inner group is compared item by item through the sequence comparer
        // rather than by reference.
        return other != null
            && ObjectExtensions.SequenceEqualSafe(LineModules, other.LineModules)
            && ObjectExtensions.SequenceEqualSafe(Axes, other.Axes)
            && DmmGroups.SequenceEqual(other.DmmGroups, new SequenceEqualityComparer<ControlUnitAxisAssignmentInfo>())
            && ObjectExtensions.SequenceEqualSafe(CombiInternal, other.CombiInternal)
            && CombiExpansion.SequenceEqual(other.CombiExpansion, new SequenceEqualityComparer<ControlUnitAxisAssignmentInfo>());
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Must stay in step with Equals. Every collection is hashed over its elements, and the
        // nested groups over each inner sequence, so arrangements that compare equal get the same
        // hash. A new member belongs in both.
        return HashCode.Combine(
            ObjectExtensions.GetEnumerableHashCode(LineModules),
            ObjectExtensions.GetEnumerableHashCode(Axes),
            ObjectExtensions.GetEnumerableHashCode(DmmGroups, x => ObjectExtensions.GetEnumerableHashCode(x)),
            ObjectExtensions.GetEnumerableHashCode(CombiInternal),
            ObjectExtensions.GetEnumerableHashCode(CombiExpansion, x => ObjectExtensions.GetEnumerableHashCode(x)));
    }
}
