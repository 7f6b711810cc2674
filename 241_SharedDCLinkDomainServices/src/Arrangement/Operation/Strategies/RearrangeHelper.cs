/*
 * Moves the second row's items, except its last, into the first row in reverse order, just before
 * that row's last item; a single row comes back as an unchanged copy.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

internal static class RearrangeHelper
{
    public static IReadOnlyList<IReadOnlyList<ArrangementItem>> RearrangeRowsIfNeeded(OperationInput input)
    {
        var items = input.State.Items.Select(x => x.ToList()).ToList();
        if (items.Count == 1)
        {
            return items;
        }

        var firstRow = 0;
        var firstColumn = items[firstRow].Count - 1;
        // Example: [A,B,S] and [C,D,T] become [A,B,D,C,S] and [T].
        var toBeMovedItems = items[1].SkipLast(1).Reverse().ToList();

        items[firstRow].InsertRange(firstColumn, toBeMovedItems);
        items[1].RemoveRange(0, toBeMovedItems.Count);

        return items;
    }
}
