using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.FrequencyConverter.ValidationChecks;

namespace Shared.Converter.DomainServices.FrequencyConverter.FreqConvCalculations;

public class FreqConvMLFBSearchHelper
{
    /// <summary>
    /// Keeps products whose voltage check is an exact match, including power-reduced matches. If
    /// none qualify, the full input list is returned, so the result is empty only when the input
    /// is.
    /// </summary>
    public static List<FreqConvProductData> GetFreqConvsAfterVoltageCheck(
        IReadOnlyList<FreqConvProductData> freqConvProducts,
        ConverterVoltageData voltageData)
    {
        ArgumentNullException.ThrowIfNull(voltageData);

        List<FreqConvProductData> freqConvInRange = [];
        foreach (FreqConvProductData freqConv in freqConvProducts)
        {
            // A null voltageData has already thrown above, so the low-voltage fallback of true is
            // only reached if the supply system's check yields null.
            var voltageCheck =
                CheckVoltageRequirements.Check(voltageData?.StandardSupplySystem.IsLowVoltage() ?? true, voltageData!, freqConv.EnvironmentalConstraints, freqConv.ElectricalData.MainsFrequency);

            // ExactMatch or Oversized only: skip if no match
            if (voltageCheck.Ok_Applicability
                is ValidationResult.Ok
                or ValidationResult.Warning)
            {
                freqConvInRange.Add(freqConv);
            }
        }

        // Falling back to all products keeps a selection available when nothing matches the
        // voltage.
        if (freqConvInRange.Count == 0)
        {
            freqConvInRange.AddRange(freqConvProducts);
        }

        return freqConvInRange;
    }

    /// <summary>
    /// Sorts w.r.t. highest number of matching short options.
    /// </summary>
    /// <param name="freqConvProducts"></param>
    /// <param name="inputShortOptions"></param>
    /// <returns>List with indices pointing to items in freqConvProductsv</returns>
    public static List<int> GetListOfIndexSortedByHighestMatchOfShortOptions(
        IReadOnlyList<FreqConvProductData> freqConvProducts,
        IReadOnlyList<string> inputShortOptions)
    {
        // No given short options means that all should have same start as MatchingCounter
        // FreqConvProducts already sorted with stringcompare, we only have to take this order as construct the return value
        if (!inputShortOptions.Any())
        {
            // Nur die Indices zurückgeben
            return [.. Enumerable.Range(0, freqConvProducts.Count)];
        }

        // Each product scores one point per split short option found in the input list; duplicates
        // in the product's options count each time.
        int count = freqConvProducts.Count;
        Dictionary<int, int> indexMatchingCountPair = [];
        for (int i = 0; i < count; i++)
        {
            int matchingCount = 0;
            var shortOptionsSpltted = OrderNumberOperations.SplitShortOptions(freqConvProducts[i].GeneralData.ShortOptions);
            foreach (var item in shortOptionsSpltted)
            {
                if (inputShortOptions.Contains(item))
                {
                    matchingCount++;
                }
            }

            indexMatchingCountPair.Add(i, matchingCount);
        }
        // OrderByDescending is a stable sort, so products with equal scores keep their original
        // index order, e.g. scores [1,2,1] give [1,0,2].
        return [.. indexMatchingCountPair
                .OrderByDescending(entry => entry.Value)
                .Select(entry => entry.Key)];
    }
}
