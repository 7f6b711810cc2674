using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects;

/// <summary>
/// Equality covers the group id, the axis id order and the power factors.
/// </summary>
public sealed class PowerGroupInfo : EqualityComparerBase<PowerGroupInfo>, ICloneable<PowerGroupInfo>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PowerGroupInfo"/> class.
    /// </summary>
    /// <param name="groupId">The group id.</param>
    /// <param name="axisIds">The axis ids.</param>
    /// <param name="powerFactors">The power factors.</param>
    public PowerGroupInfo(int groupId, IEnumerable<string> axisIds, PowerFactors powerFactors)
    {
        GroupId = groupId;
        // The sequence is stored as given; Clone is what copies it into a new list.
        AxisIds = axisIds;
        PowerFactors = powerFactors;
    }

    /// <summary>
    /// Gets the identifier of the group.
    /// </summary>
    /// <value>The identifier of the group.</value>
    public int GroupId { get; }

    /// <summary>
    /// Gets the axis ids.
    /// </summary>
    /// <value>The axis ids.</value>
    public IEnumerable<string> AxisIds { get; }

    /// <summary>
    /// Gets the factors.
    /// </summary>
    /// <value>The factors.</value>
    public PowerFactors PowerFactors { get; }

    /// <inheritdoc />
    public PowerGroupInfo Clone() => new(GroupId, new List<string>(AxisIds), PowerFactors.Clone());

    /// <summary>
    /// Uses the same three parts as Equals, with the axis ids hashed as a sequence so order
    /// matters.
    /// </summary>
    public override int GetHashCode()
    {
        //always use the same number of elements as in Equals
        return HashCode.Combine(GroupId, AxisIds.GetEnumerableHashCode(), PowerFactors);
    }

    public override bool Equals(object? obj)
    {
        if (obj is not PowerGroupInfo powerGroupInfo)
        {
            return false;
        }

        // SequenceEqualSafe makes the axis order part of equality: the same ids in a different
        // order are not equal.
        return
            GroupId == powerGroupInfo.GroupId &&
            AxisIds.SequenceEqualSafe(powerGroupInfo.AxisIds) &&
            PowerFactors.Equals(powerGroupInfo.PowerFactors);
    }
}
