/*
 * Moves internal combi items into the line module when any consumer has a combi construction. If
 * there is none, the list passes through unchanged. Otherwise every consumer whose combi slot is
 * internal is placed ahead of the line module's own Items and removed from the top-level list.
 */
using System.Collections.Immutable;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;

public sealed class PlaceCombiInternalItemsUnderLineModule : PipeBase<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>
{
    protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult)
    {
        if (prevResult.All(x => !x.TypeInfo.TypeOfConstruction.IsCombi()))
        {
            return prevResult;
        }

        // First throws if combi consumers exist but no line module does. Only the first line
        // module receives the items.
        DcLink24VConsumer line = prevResult.First(x => x.TypeInfo.MainType == ArrangementItemType.LineModule);
        DcLink24VConsumer[] combiInternalItems =
            prevResult.Where(x => x.CombiSlotType.IsInternal()).ToArray();

        var newLine = line with { Items = [.. combiInternalItems, .. line.Items] };

        // Replace swaps the first element equal to line. Except also removes duplicates from what
        // is left, because it returns distinct elements.
        return [.. prevResult.Replace(line, newLine).Except(combiInternalItems)];
    }
}
