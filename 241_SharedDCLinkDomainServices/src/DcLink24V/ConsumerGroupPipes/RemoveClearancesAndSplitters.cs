/*
 * Filters clearances and splitters out of the consumer list. It reads prevResult when that is
 * non-empty and falls back to input otherwise. Null consumers and consumers with a null TypeInfo
 * are kept, because a null main type matches the "is not" pattern.
 */
using System.Collections.Immutable;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;


namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;

public class RemoveClearancesAndSplitters : PipeBase<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>
{
    protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult)
    {
        if (prevResult.Length > 0)
        {
            input = prevResult;
        }
        return input.Where(x =>
            x?.TypeInfo?.MainType
                is not
                (Shared.DCLink.DomainModel.Enums.ArrangementItemType.Clearance
                or Shared.DCLink.DomainModel.Enums.ArrangementItemType
                    .Splitter))
            .ToImmutableArray();
    }
}
