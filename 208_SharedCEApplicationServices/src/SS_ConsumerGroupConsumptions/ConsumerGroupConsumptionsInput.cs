/*
 * Bundles a list of 24V consumer groups with a cable consumption provider into one input value
 * that can be cloned, compared and hashed. Both properties are init-only, but the list object
 * itself can still be changed. A new instance starts with an empty list and no provider.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;

public sealed class ConsumerGroupConsumptionsInput : ICloneable<ConsumerGroupConsumptionsInput>,
                                                     IEquatable<ConsumerGroupConsumptionsInput>
{
    public IList<ConsumerGroupForCe24V> ConsumerGroupsForCe24V { get; init; } = new List<ConsumerGroupForCe24V>();

    /// <summary>
    /// No default is set, so this stays null unless an initializer assigns it.
    /// </summary>
    public ICable24VConsumptionProviderForCe Cable24VConsumptionProvider { get; init; }

    public ConsumerGroupConsumptionsInput Clone()
    {
        return new ConsumerGroupConsumptionsInput
               {
                   ConsumerGroupsForCe24V = ConsumerGroupsForCe24V.CloneList(),
                   Cable24VConsumptionProvider = Cable24VConsumptionProvider.CloneSafe(),
               };
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as ConsumerGroupConsumptionsInput);
    }

    public bool Equals(ConsumerGroupConsumptionsInput other)
    {
        // When both sides are the same instance, this returns early without comparing the list.
        if (ReferenceEquals(this, other))
            return true;
        return other != null && ConsumerGroupsForCe24V.SequenceEqualSafe(other.ConsumerGroupsForCe24V) &&
               EqualityComparer<ICable24VConsumptionProviderForCe>.Default.Equals(Cable24VConsumptionProvider,
                   other.Cable24VConsumptionProvider);
    }

    public override int GetHashCode()
    {
#pragma warning disable CS0618 // Type or member is obsolete
        // Combine takes the provider's own hash, matching the default-comparer check in Equals,
        // and accepts a null provider.
        return HashCode.Combine(ConsumerGroupsForCe24V.GetEnumerableHashCode(), Cable24VConsumptionProvider);
#pragma warning restore CS0618 // Type or member is obsolete
    }
}
