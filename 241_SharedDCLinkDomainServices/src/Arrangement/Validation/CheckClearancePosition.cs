/*
 * Flags a clearance placed where it is not allowed: at the start or end of a row, or between items
 * whose type fails IsValidClearanceNeighbour. Rows are scanned in order, and the first offending
 * row sets ClearancePositionError and ends the check; otherwise the result passes through
 * unchanged.
 */
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Validation;

public sealed class CheckClearancePosition
  : PipeBase<ArrangementValidationPipeInput, ArrangementValidationPipeResult>
{
  protected override ArrangementValidationPipeResult? HandleRequest(ArrangementValidationPipeInput? input, ArrangementValidationPipeResult? prevResult)
  {
    if (input is null || input.Items is null)
    {
      return prevResult;
    }

    foreach (var row in input.Items)
    {
      // Empty rows have no ends to check; in a one-item row the first and last item are the same.
      if (row.Count == 0) continue;

      if (IsInvalidClearancePosition(row[0]) || IsInvalidClearancePosition(row[row.Count - 1]))
      {
        prevResult!.ValidationFlags.ClearancePositionError = true;
        return prevResult;
      }

      // Only inner positions are checked here, so each index has both neighbours; the ends were
      // handled above.
      for (int index = 1; index < row.Count - 1; index++)
      {
        if (!ValidateClearance(row, index))
        {
          prevResult!.ValidationFlags.ClearancePositionError = true;
          return prevResult;
        }
      }
    }

    return prevResult;
  }

  private static bool IsInvalidClearancePosition(ArrangementItem firstOrLast)
    => firstOrLast.TypeInfo.MainType == ArrangementItemType.Clearance;

  /// <summary>
  /// True for any non-clearance item, and true for a clearance only when both neighbours are valid
  /// clearance neighbours.
  /// </summary>
  private static bool ValidateClearance(IReadOnlyList<ArrangementItem> row, int index)
    => row[index].TypeInfo.MainType != ArrangementItemType.Clearance ||
       (row[index - 1].TypeInfo.MainType.IsValidClearanceNeighbour()
        && row[index + 1].TypeInfo.MainType.IsValidClearanceNeighbour());
}
