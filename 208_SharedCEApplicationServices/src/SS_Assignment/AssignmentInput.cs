/*
 * Holds a control unit's internal id and a collection of its assignment infos, with value equality
 * and hashing built from both members.
 */
using Shared.CE.DomainModel.Assignment;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_Assignment;

public sealed class AssignmentInput : ICloneable<AssignmentInput>, IEquatable<AssignmentInput>
{
    public IEnumerable<ControlUnitAssignmentInfo> AssignmentInfos { get; }

    public int ControlUnitInternalId { get; }

    public AssignmentInput(IEnumerable<ControlUnitAssignmentInfo> assignmentInfos, int controlUnitInternalId)
    {
        // A null collection becomes an empty sequence. Otherwise the items pass through
        // CloneEnumerable and ToArray, so later adds or removes on the caller's collection do not
        // reach this instance.
        AssignmentInfos = assignmentInfos?.CloneEnumerable().ToArray() ?? Enumerable.Empty<ControlUnitAssignmentInfo>();
        ControlUnitInternalId = controlUnitInternalId;
    }

    public AssignmentInput Clone()
    {
        // CloneEnumerable runs here and again inside the constructor.
        return new AssignmentInput(AssignmentInfos.CloneEnumerable(), ControlUnitInternalId);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as AssignmentInput);
    }

    public bool Equals(AssignmentInput other)
    {
        // A null other yields false. Both the info sequences and the ids must match.
        return other != null && AssignmentInfos.SequenceEqualSafe(other.AssignmentInfos) &&
               ControlUnitInternalId == other.ControlUnitInternalId;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(AssignmentInfos.GetEnumerableHashCode());
        hashCode.Add(ControlUnitInternalId);
        return hashCode.ToHashCode();
    }
}
