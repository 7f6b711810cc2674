/*
 * Estimates how many bridge packs an arrangement needs. It counts motor modules with a DC link
 * current carrying capacity of exactly 100 and subtracts an allowance of one per row plus one per
 * splitter or clearance.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement;

public static class ArrangementBridgesCountHelper
{
    public static int GetNeededBridgesPackCount(IReadOnlyList<IReadOnlyList<ArrangementItem>> arrangement)
    {
        if (arrangement == null || !arrangement.Any())
        {
            return 0;
        }

        var offsetForSplitterAndClearance = arrangement.Count;
        var numberOfLmWithOneConsumption = 0;
        foreach (var row in arrangement)
        {
            offsetForSplitterAndClearance += row.Count(x => IsSplitterOrClearance(x));
            numberOfLmWithOneConsumption += row.Count(x => IsRelevantMotormodule(x));
        }

        // Every started five of the remaining modules needs one pack. For example, 2 rows, 1
        // splitter and 14 such modules give (14 - 3) / 5 = 2.2, rounded up to 3. A zero or
        // negative remainder gives 0.
        return (int)Math.Ceiling(((numberOfLmWithOneConsumption - offsetForSplitterAndClearance) / 5.0) > 0
                                     ? (numberOfLmWithOneConsumption - offsetForSplitterAndClearance) / 5.0
                                     : 0.0);
    }

    public static bool IsRelevantMotormodule(ArrangementItem item)
    {
        return item != null
               && item.TypeInfo.MainType == ArrangementItemType.MotorModule
               && item.ElectricalData.DCLinkCurrentCarryingCapacity.GetValueOrDefault() == 100;
    }

    private static bool IsSplitterOrClearance(ArrangementItem item)
    {
        return item.TypeInfo.MainType == ArrangementItemType.Splitter ||
               item.TypeInfo.MainType == ArrangementItemType.Clearance;
    }
}
