/*
 * Holds the list of 24V consumer groups as a result value. The list is copied by Clone, compared
 * through SequenceEqualSafe and hashed with GetEnumerableHashCode.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;

public sealed class ConsumerGroupConsumptionsResult : ICloneable<ConsumerGroupConsumptionsResult>,
                                                      IEquatable<ConsumerGroupConsumptionsResult>
{
    /// <summary>
    /// Starts as an empty list, which an object initializer can replace.
    /// </summary>
    public IList<ConsumerGroupForCe24V> ConsumerGroupsForCe24V { get; init; } = new List<ConsumerGroupForCe24V>();

    public ConsumerGroupConsumptionsResult Clone()
    {
        return new ConsumerGroupConsumptionsResult { ConsumerGroupsForCe24V = ConsumerGroupsForCe24V.CloneList() };
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as ConsumerGroupConsumptionsResult);
    }

    public bool Equals(ConsumerGroupConsumptionsResult other)
    {
        // When both sides are the same instance, this returns early without walking the list.
        if (ReferenceEquals(this, other))
            return true;
        return other != null && ConsumerGroupsForCe24V.SequenceEqualSafe(other.ConsumerGroupsForCe24V);
    }

    public override int GetHashCode()
    {
        // The hash depends only on the list, the one member Equals compares.
        return ConsumerGroupsForCe24V.GetEnumerableHashCode();
    }
}
