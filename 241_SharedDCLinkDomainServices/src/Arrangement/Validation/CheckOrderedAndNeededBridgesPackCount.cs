/*
 * Compares the number of bridge packs ordered with the number the arrangement needs, records the
 * needed count, and raises BridgesPackCountWarning when too few were ordered.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Arrangement.Validation;

public class CheckOrderedAndNeededBridgesPackCount :
  PipeBase<ArrangementValidationPipeInput, ArrangementValidationPipeResult>
{
  protected override ArrangementValidationPipeResult? HandleRequest(ArrangementValidationPipeInput? input, ArrangementValidationPipeResult? prevResult)
  {
    if (input is null || input.Items is null)
    {
      return prevResult;
    }

    int neededBridgesPackCount = ArrangementBridgesCountHelper.GetNeededBridgesPackCount(input.Items);
    int orderedBridgesPackCount = input.OrderedBridgesPackCount;

    // Replaces any earlier ValidationValues with a new object that holds only the needed count.
    prevResult!.ValidationValues = new ValidationValues()
    {
      NeededBridgesPackCount = neededBridgesPackCount,
    };

    // Equal or higher ordered counts pass; for example, 2 ordered against 3 needed sets the
    // warning.
    if (orderedBridgesPackCount < neededBridgesPackCount)
    {
      prevResult.ValidationFlags.BridgesPackCountWarning = true;
      return prevResult;
    }

    return prevResult;
  }
}
