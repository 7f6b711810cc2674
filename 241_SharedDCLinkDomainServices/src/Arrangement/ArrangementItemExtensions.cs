/*
 * Extension helpers for a grid of arrangement items stored as rows, where splitter items sit
 * between rows. Callers can test rows for item ids, find an item's row and column, flatten rows
 * into order data that skips splitters, and rebuild the splitters. Most methods treat null input
 * as empty and return false, zero, null or an empty result.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement;

public static class ArrangementItemExtensions
{
  public static bool ContainsAny(this IEnumerable<ArrangementItem> row, params string[] ids)
  {
    if (row == null || ids == null)
    {
      return false;
    }

    return row.Any(item => ids.Contains(item.Id));
  }

  public static bool ContainsAny(this IEnumerable<IEnumerable<ArrangementItem>> rows, params string[] ids)
  {
    if (rows == null || ids == null)
    {
      return false;
    }

    return rows.Any(row => row.ContainsAny(ids));
  }

  public static IEnumerable<ArrangementOrderData> GetArrangementOrderData(this IEnumerable<IEnumerable<ArrangementItem>> rows)
  {
    // Column indexes count only non-splitter items, so the row [A, splitter, B] yields A at column
    // 0 and B at column 1.
    return rows?.Select((row, rowIndex) => row.Where(item => item.TypeInfo.MainType != ArrangementItemType.Splitter).Select((item, columnIndex) => new ArrangementOrderData(columnIndex, rowIndex, item.Id, item.ConnectedId)))?.SelectMany(row => row) ?? Enumerable.Empty<ArrangementOrderData>();
  }

  public static SelectionInfo CreateSelectionInfo(this IReadOnlyList<IReadOnlyList<ArrangementItem>> rows, string selectedItemId)
  {
    if (rows == null || selectedItemId == null)
    {
      return null;
    }

    // Scans rows, then columns, and returns the first match. Unlike the order data, these column
    // indexes count splitters too.
    for (var rowIndex = 0; rowIndex < rows.Count; rowIndex++)
    {
      for (var columnIndex = 0; columnIndex < rows[rowIndex].Count; columnIndex++)
      {
        var itemId = rows[rowIndex][columnIndex].Id;
        if (itemId != selectedItemId)
        {
          continue;
        }

        return new SelectionInfo
        {
          ItemId = itemId,
          RowIndex = rowIndex,
          ColumnIndex = columnIndex
        };
      }
    }

    return null;
  }

  public static IReadOnlyList<IReadOnlyList<ArrangementItem>> UpdateSplitters(this IEnumerable<IEnumerable<ArrangementItem>> rows)
  {
    if (rows == null)
    {
      return [];
    }

    var inputBuilder = new ArrangementItemInputBuilder();
    var splitterInput = inputBuilder.WithMainType(ArrangementItemType.Splitter).Build();

    // The rows are copied into new lists, so the removals below leave the caller's rows unchanged.
    var newRows = rows.Select(x => x.ToList()).ToList();

    newRows.ForEach(row => row.RemoveAll(x => x.TypeInfo.MainType == ArrangementItemType.Splitter));
    newRows.RemoveAll(row => row.Count == 0);

    // Each adjacent pair of rows gets a new splitter appended to both rows. With three rows, the
    // first and last rows end with one splitter and the middle row with two, 2*(n-1) in all; a
    // single row gets none.
    for (var index = 0; index < newRows.Count - 1; index++)
    {
      newRows[index].Add(ArrangementItemFactory.CreateSplitterItem(splitterInput).First());
      newRows[index + 1].Add(ArrangementItemFactory.CreateSplitterItem(splitterInput).First());
    }

    return newRows;
  }

  public static int GetSplitterCount(this IReadOnlyList<IReadOnlyList<ArrangementItem>> rows)
  {
    if (rows == null)
    {
      return 0;
    }

    return rows.Sum(row => row.Count(item => item.TypeInfo.MainType == ArrangementItemType.Splitter));
  }

  public static bool IsDmm(this ArrangementItem item) => !string.IsNullOrEmpty(item.ConnectedId);
}
