/*
 * Clears TerminalAdapterPosition on every top-level consumer that is not a clearance. This step
 * reads input rather than prevResult. Clearances are returned unchanged, and nested Items are not
 * touched.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using System.Collections.Immutable;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;
public sealed class RemoveTerminalAdapters: PipeBase<ImmutableArray<DcLink24VConsumer>,ImmutableArray<DcLink24VConsumer>> {
    protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult) {
        return [
            .. input.Select(x=>RemoveTerminalAdapter(x))
        ];
    }

    private static DcLink24VConsumer RemoveTerminalAdapter(DcLink24VConsumer consumer)
    {
        if (consumer.TypeInfo.MainType != Shared.DCLink.DomainModel.Enums.ArrangementItemType.Clearance)
        {
            return consumer with {TerminalAdapterPosition = null};
        }
        return consumer;
    }

}
