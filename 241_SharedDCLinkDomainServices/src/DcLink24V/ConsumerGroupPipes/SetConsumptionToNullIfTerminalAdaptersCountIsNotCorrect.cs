/*
 * For each top-level group in prevResult that reports more than one terminal adapter, sets
 * OwnConsumption to null on the group and on every item nested below it. Groups that do not report
 * this are passed through as the same instances.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using System.Collections.Immutable;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;
public sealed class SetConsumptionToNullIfTerminalAdaptersCountIsNotCorrect: PipeBase<ImmutableArray<DcLink24VConsumer>,ImmutableArray<DcLink24VConsumer>> {
    protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult) {
        return [
            .. prevResult.Select(consumerGroup =>
                consumerGroup.HasMoreThanOneTerminalAdapter() 
                    ? SetConsumerConsumptionToNull(consumerGroup) 
                    : consumerGroup
            )
            ];
    }
    /// <summary>
    /// Recurses through Items, so an item at any depth loses its consumption. The recursion ends at
    /// items whose Items collection is empty.
    /// </summary>
    private DcLink24VConsumer SetConsumerConsumptionToNull(DcLink24VConsumer consumer)
    {
        return consumer with
        {
            OwnConsumption = null,
            Items = [.. consumer.Items.Select(SetConsumerConsumptionToNull)]
        };
    }
}
