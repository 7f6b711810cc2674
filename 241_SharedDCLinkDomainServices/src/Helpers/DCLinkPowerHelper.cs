/*
 * Filters per-axis power data down to the axes a caller selected. The second method runs that
 * filter twice, once for continuous and once for maximum power selections, and merges the two
 * results according to the power calculation method.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.DomainServices.Helpers;

public static class DCLinkPowerHelper
{    
    public static bool TryGetPowerDataFromSelectedAxes(IEnumerable<string> selectedAxes, IEnumerable<PowerData> powerDataForEachAxes, out List<PowerData> powerDataFromSelectedAxes)
    {
        powerDataFromSelectedAxes = new List<PowerData>();

        // Intersect yields each selected axis id once, in the order of the power data, and ignores
        // ids that have no power data.
        foreach (string axisId in powerDataForEachAxes.Select(x => x.AxisId).Intersect(selectedAxes)) //using intersect as a safety measure to take only the selected drives in axisIds and ignore all the others
            {
                // If several entries share an axis id, only the first one is taken.
                var powerData = powerDataForEachAxes.FirstOrDefault(x => x.AxisId.Equals(axisId));
                if (powerData != null)
                {
                    powerDataFromSelectedAxes.Add(powerData);
                }
            }

            // This method has no path that returns false.
            return true;
    }

    public static bool TryGetPowerDataByPowerCalculationMethod(List<PowerData> powerDataForEachAxes, List<string> selectedContinuousPowers, List<string> selectedMaxPowers,
                                                               PowerCalculationMethod powerCalculationMethod, out List<PowerData> powerDataFromSelectedPowers)
    {
        powerDataFromSelectedPowers = new List<PowerData>();

        if (!TryGetPowerDataFromSelectedAxes(selectedContinuousPowers, powerDataForEachAxes, out var continuousPowerData))
        {
            return false;
        }

        if (!TryGetPowerDataFromSelectedAxes(selectedMaxPowers, powerDataForEachAxes, out var maxPowerData))
        {
            return false;
        }

        switch (powerCalculationMethod)
        {
            case PowerCalculationMethod.TotalPowerRating:
                // With continuous axes {A, B} and max axes {B, C}, the union gives A, B, C.
                // Duplicates are judged by PowerData's own equality.
                powerDataFromSelectedPowers = continuousPowerData.Union(maxPowerData).ToList();
                break;
            case PowerCalculationMethod.ParaxialRating:
                // With the same example, the intersection gives only B.
                powerDataFromSelectedPowers = continuousPowerData.Intersect(maxPowerData).ToList();
                break;
        }

        return true;
    }
}
