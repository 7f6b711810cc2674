/*
 * Writes running totals of DC link current into the items outside the span of line modules: one
 * total grows from the chain's start up to the first line module, another from its end back to the
 * last one. Items in between keep their values.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement;

public static class AccumulatedCurrentUpdater
{
    public static void Update(IEnumerable<IEnumerable<ArrangementItem>> rows)
    {
        var items = FlattenArrangement(rows);

        var firstCSHIndex = Array.FindIndex(items, i => i.TypeInfo.MainType.IsLineModule());
        var lastCSHIndex = Array.FindLastIndex(items, i => i.TypeInfo.MainType.IsLineModule());

        if (firstCSHIndex == -1 || lastCSHIndex == -1)
        {
            return;
        }

        var sum = 0d;
        for (var i = 0; i < firstCSHIndex; i++)
        {
            // A missing current adds 0, so the total still carries forward.
            sum += items[i].ElectricalData.DCLinkCurrent ?? 0;
            items[i].ElectricalData.AccumulatedDCLinkCurrent = sum;
        }

        sum = 0;
        for (var i = items.Length - 1; i > lastCSHIndex; i--)
        {
            sum += items[i].ElectricalData.DCLinkCurrent ?? 0;
            items[i].ElectricalData.AccumulatedDCLinkCurrent = sum;
        }
    }

    private static ArrangementItem[] FlattenArrangement(IEnumerable<IEnumerable<ArrangementItem>> rows)
    {
        // Odd rows are reversed, so rows [a,b],[c,d] become the chain a,b,d,c.
        return rows.SelectMany((row, rowIndex) => rowIndex % 2 == 0 ? row : row.Reverse())
                        .ToArray();
    }
}
