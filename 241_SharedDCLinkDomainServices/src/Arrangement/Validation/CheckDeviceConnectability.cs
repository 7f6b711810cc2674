/*
 * Checks that neighbouring items in each row fit together by their ConnectableSide. Each item
 * whose side is neither Irrelevant nor Both is checked against its previous and next neighbour
 * through IsMatch. The first failing item sets InvalidInstallationError and stops the scan of all
 * rows.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DCLink.DomainServices.Arrangement.Validation;

public sealed class CheckDeviceConnectability(

  ) : PipeBase<ArrangementValidationPipeInput, ArrangementValidationPipeResult>
{
  /// <summary>
  /// Returns null at the row's start so IsMatch can drop the missing neighbour; GetNext does the
  /// same at the end.
  /// </summary>
  static ConnectableSide? GetPrevious(System.Collections.Generic.IReadOnlyList<Shared.DCLink.DomainModel.Arrangement.ArrangementItem> row, int index)
  {
    int prevIndex = index - 1;
    return prevIndex >= 0 ? row[prevIndex].ConnectableSide : null;
  }
  static ConnectableSide? GetNext(System.Collections.Generic.IReadOnlyList<Shared.DCLink.DomainModel.Arrangement.ArrangementItem> row, int index)
  {
    int nextIndex = index + 1;
    return nextIndex <= row.Count - 1 ? row[nextIndex].ConnectableSide : null;
  }
  /// <summary>
  /// Drops null sides, then checks each side against the one after it: Male followed by anything
  /// fails, as do Female followed by Female and Both followed by Female. For example, null, Male,
  /// Female compacts to Male, Female and fails, while Female, Male, null compacts to Female, Male
  /// and passes. The last side has nothing after it, so it is never checked as the left of a pair.
  /// </summary>
  static bool IsMatch(params ConnectableSide?[] sides)
  {

    if (sides.All(x => x == null))
    {
      return true;
    }
    var sidesArray = sides.Where(item => item != null).Select(item => item).ToArray();
    for (int i = 0; i < sidesArray.Length; i++)
    {
      var next = (i + 1) >= sidesArray.Length ? null : sidesArray[i + 1];
      {
        if (next != null)
        {
          if (sidesArray[i] == ConnectableSide.Male)
          {
            return false;
          }
          else if (sidesArray[i] == ConnectableSide.Female && next == ConnectableSide.Female)
          {
            return false;
          }
          else if (sidesArray[i] == ConnectableSide.Both && next == ConnectableSide.Female)
            return false;
        }
      }
    }



    return true;
  }
  protected override ArrangementValidationPipeResult? HandleRequest(ArrangementValidationPipeInput? input, ArrangementValidationPipeResult? prevResult)
  {
    if (input is null || input.Items is null)
    {
      return prevResult;
    }

    foreach (var row in input.Items)
    {
      // Items with Both are not checked themselves but still count as neighbours of checked items.
      var connectableItems = row
        .Select((item, index) => (item, index))
        .Where(x => x.item.ConnectableSide != ConnectableSide.Irrelevant && x.item.ConnectableSide != ConnectableSide.Both)
        .ToArray();
      foreach (var item in connectableItems)
      {
        var next = GetNext(row, item.index);
        var prev = GetPrevious(row, item.index);
        if (!IsMatch(prev, row[item.index].ConnectableSide, next))
        {
          prevResult!.ValidationFlags.InvalidInstallationError = true;
          break;
        }

      }
      // Stops the outer loop too once a row has set the flag.
      if (prevResult!.ValidationFlags.InvalidInstallationError)
        break;
    }
    return prevResult;
  }
}
