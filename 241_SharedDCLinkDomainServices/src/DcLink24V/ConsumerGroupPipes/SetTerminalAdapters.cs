/*
 * Marks the first item of each consumer group in prevResult as a terminal adapter positioned on
 * the right. Groups without items are kept as they are. The input parameter is not used.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using System.Collections.Immutable;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;
public sealed class SetTerminalAdapters: PipeBase<ImmutableArray<DcLink24VConsumer>,ImmutableArray<DcLink24VConsumer>> {
    protected override ImmutableArray<DcLink24VConsumer> HandleRequest(
        ImmutableArray<DcLink24VConsumer> input,
        ImmutableArray<DcLink24VConsumer> prevResult) {

        // An empty prevResult is returned as is, so no list is allocated.
        if (prevResult.Length == 0)
        {
            return prevResult;
        }

        var updatedConsumerGroups = new List<DcLink24VConsumer>(prevResult.Length);

        foreach (var consumerGroup in prevResult)
        {
            // A generated group holds its terminal adapter as the first item; VSMs and combis pass
            // through CreateConsumerGroups unchanged, without items, and keep no adapter.
            if (consumerGroup.Items.IsEmpty)
            {
                updatedConsumerGroups.Add(consumerGroup);
                continue;
            }

            var terminalAdapter = consumerGroup.Items[0];
            // Only index 0 changes. Any other items keep their current TerminalAdapterPosition,
            // including a value left over from an earlier pipe.
            var updatedAdapter = terminalAdapter with { TerminalAdapterPosition = TerminalAdapterPosition.Right };

            // Replace swaps the first element equal to terminalAdapter. Because that element is
            // Items[0], the first slot is the one updated, and the order of the items is
            // preserved.
            var updatedGroup = consumerGroup with
            {
                Items = consumerGroup.Items.Replace(terminalAdapter, updatedAdapter)
            };

            updatedConsumerGroups.Add(updatedGroup);
        }

        return [.. updatedConsumerGroups];
    }
}
