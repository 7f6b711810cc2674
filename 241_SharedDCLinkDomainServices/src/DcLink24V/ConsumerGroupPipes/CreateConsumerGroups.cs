/*
 * Rebuilds the consumer list from the previous pipe's result and ignores `input`. VSM items and
 * frequency-converter items pass through unchanged. Every other item goes into a new unnamed
 * consumer per `ConsumerGroupId`, with its members in `Items`. The output order is frequency
 * converters, then VSMs, then the new groups.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes
{
    public sealed class CreateConsumerGroups : PipeBase<ImmutableArray<DcLink24VConsumer>,
        ImmutableArray<DcLink24VConsumer>>
    {
        protected override ImmutableArray<DcLink24VConsumer> HandleRequest(
            ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult)
        {
            var vsms = prevResult.Where(x => x.IsVsm);
            var combis = prevResult.Where(x => x.TypeInfo.MainType == DCLink.DomainModel.Enums.ArrangementItemType.FrequencyConverter);
            // `Except` compares with the default equality of `DcLink24VConsumer` and yields
            // distinct elements. `GroupBy` keeps the order in which each group id first appears.
            var items = prevResult
                .Except(vsms).Except(combis)
                .GroupBy(x => x.ConsumerGroupId, (articleContainerId, elements) =>
                {
                    var newGroup = new DcLink24VConsumer
                    {
                        ConsumerGroupId = articleContainerId,
                        Name = "",
                        Items = ImmutableCollectionsMarshal.AsImmutableArray(elements.ToArray()),
                    };
                    return newGroup;
                });
            return ImmutableCollectionsMarshal.AsImmutableArray(combis.Concat(vsms).Concat(items).ToArray());
        }
    }
}
