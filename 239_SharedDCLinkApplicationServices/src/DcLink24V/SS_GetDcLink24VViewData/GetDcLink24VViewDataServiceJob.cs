/*
 * Produces the 24 V view data. The arranger lays the input out as rows, splitters are updated, and
 * each arranged item becomes a consumer tagged with a group id. Ids come from the input's consumer
 * groups, except that a splitter inherits the id of the item just before it in its row. The rows
 * then yield bridge infos keyed by consumer id.
 */
using System.Collections.Immutable;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.DcLink24V;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;

public sealed class GetDcLink24VViewDataServiceJob : ServiceJobExBase<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult>
{
    private readonly DcLinkObjectsArranger _arranger;

    public GetDcLink24VViewDataServiceJob(
        IServiceInfrastructure serviceInfrastructure,
        IArrangementItemFactory itemFactory) : base(serviceInfrastructure)
    {
        _arranger = new DcLinkObjectsArranger(itemFactory);
    }

    public override GetDcLink24VViewDataResult Execute(
        GetDcLink24VViewDataInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        if (input is null)
        {
            return new GetDcLink24VViewDataResult
            {
                Items = [],
                ConsumerBridgeInfos = ImmutableDictionary<string, ConsumerBridgeInfo>.Empty
            };
        }

        // Cancellation is checked only once, before arranging.
        cancelToken.ThrowIfCancellationRequested();

        var items = _arranger.Arrange(input).Item1
            .UpdateSplitters()
            .Select(row => row.Select(ToDcLink24VConsumer(input.ConsumerGroups.IsDefault ? [] : input.ConsumerGroups)).ToImmutableArray())
            .ToImmutableArray();

        // ToImmutableDictionary throws if two bridges share a ConsumerId.
        var consumerBridgeInfos = items.ToConsumerBridges().ToImmutableDictionary(x => x.ConsumerId);

        return new GetDcLink24VViewDataResult
        {
            Items = items,
            ConsumerBridgeInfos = consumerBridgeInfos
        };
    }

    private static Func<ArrangementItem, int, DcLink24VConsumer> ToDcLink24VConsumer(ImmutableArray<ConsumerGroup> consumerGroups)
    {
        var prevItem = default(DcLink24VConsumer);

        return (item, index) =>
        {
            var id = null as string;
            if (item.TypeInfo is { MainType: ArrangementItemType.Splitter } && prevItem != null)
            {
                id = prevItem.ConsumerGroupId;
            }

            // Unmatched items, and groups whose ArticleContainerId is null, get string.Empty, so
            // ids are never null. For example, an item in a group with ArticleContainerId "G1"
            // gets "G1", and a splitter right after it gets "G1" as well.
            id ??= consumerGroups.FirstOrDefault(x => x.ConsumerIds.Contains(item.Id))?.ArticleContainerId ?? string.Empty;

            return prevItem = new DcLink24VConsumer
            {
                Id = item.Id,
                Name = item.Name,
                TypeInfo = item.TypeInfo,
                TerminalAdapterPosition = item.TerminalAdapterPosition,
                ArrangementItem = item,
                ConsumerGroupId = id
            };
        };
    }
}
