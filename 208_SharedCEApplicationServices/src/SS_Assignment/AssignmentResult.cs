/*
 * Wraps a collection of control unit assignment infos as a result value, with equality and hashing
 * over that collection alone.
 */
using Shared.CE.DomainModel.Assignment;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_Assignment;

public sealed class AssignmentResult : ICloneable<AssignmentResult>, IEquatable<AssignmentResult>
{
    public IEnumerable<ControlUnitAssignmentInfo> AssignmentInfos { get; }

    /// <summary>
    /// The default result holds an empty sequence rather than null, so Equals and GetHashCode work
    /// on it.
    /// </summary>
    public AssignmentResult()
    {
        AssignmentInfos = Enumerable.Empty<ControlUnitAssignmentInfo>();
    }

    public AssignmentResult(IEnumerable<ControlUnitAssignmentInfo> assignmentInfos)
    {
        // A null argument is treated like the parameterless constructor. Otherwise the cloned
        // items are copied into a new array.
        AssignmentInfos = assignmentInfos?.CloneEnumerable().ToArray() ?? Enumerable.Empty<ControlUnitAssignmentInfo>();
    }

    public AssignmentResult Clone()
    {
        // Unlike AssignmentInput.Clone, this leaves the CloneEnumerable call to the constructor.
        return new AssignmentResult(AssignmentInfos);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as AssignmentResult);
    }

    public bool Equals(AssignmentResult other)
    {
        return other != null && AssignmentInfos.SequenceEqualSafe(other.AssignmentInfos);
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(AssignmentInfos.GetEnumerableHashCode());
        return hashCode.ToHashCode();
    }
}
