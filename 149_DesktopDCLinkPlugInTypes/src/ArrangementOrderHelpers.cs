// Finds and mends arrangement orders that the arrangement can't lay out (DcLinkArrangementAdapter.FixArrangementIfItHasIssues).
using Shared.DCLink.DomainModel.Arrangement;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DCLink.PlugIn.Types;

internal static class ArrangementOrderHelpers
{
    /// <summary>
    /// rowsWithoutArticles: a row between 0 and the last row holds no item (the arrangement builder can't lay out an
    /// empty row). duplicateRows: two items that are not connected to each other share one position of a row (only
    /// one of them would be shown). An item and the item it is connected to share their position on purpose.
    /// </summary>
    public static (bool rowsWithoutArticles, bool duplicateRows) CheckIssues(IList<ArrangementOrderData> arrangementOrder)
    {
        if (arrangementOrder.Count == 0)
        {
            return (false, false);
        }

        var rows = arrangementOrder.Select(x => x.Row).Distinct().ToList();
        var rowsWithoutArticles = rows.Min() != 0 || rows.Count != rows.Max() + 1;
        var duplicateRows = arrangementOrder.GroupBy(x => (x.Row, x.Column))
            .Any(cell => cell.Any(a => cell.Any(b => !ReferenceEquals(a, b) && !AreConnected(a, b))));
        return (rowsWithoutArticles, duplicateRows);
    }

    /// <summary>
    /// Returns a new entry for every given one: the rows are numbered again from 0 without gaps, keeping their order;
    /// inside a row an item that shares its position with an item it is not connected to moves one column to the
    /// right, and the items behind it move along.
    /// </summary>
    public static List<ArrangementOrderData> FixArrangementIssues(IList<ArrangementOrderData> arrangementOrder)
    {
        var result = new List<ArrangementOrderData>(arrangementOrder.Count);
        var newRow = 0;
        foreach (var row in arrangementOrder.GroupBy(x => x.Row).OrderBy(x => x.Key))
        {
            var placed = new List<(ArrangementOrderData item, int column)>();
            var nextColumn = 0;
            foreach (var item in row.OrderBy(x => x.Column))
            {
                var partner = placed.FirstOrDefault(p => p.item.Column == item.Column && AreConnected(p.item, item));
                int column;
                if (partner.item != null)
                {
                    column = partner.column;
                }
                else
                {
                    column = System.Math.Max(item.Column, nextColumn);
                    nextColumn = column + 1;
                }

                placed.Add((item, column));
                result.Add(new ArrangementOrderData(column, newRow, item.Id, item.ConnectedId));
            }

            newRow++;
        }

        return result;
    }

    private static bool AreConnected(ArrangementOrderData a, ArrangementOrderData b)
        => a.ConnectedId == b.Id || b.ConnectedId == a.Id;
}
