/*
 * Validates a list of technical values with units. Duplicates are checked first, using
 * TechnicalValuesComparer, and then completeness: Mlfb, PmdKey, the value's display text and its
 * unit symbol must all be non-empty. IsValid returns false with a message for the first failing
 * check only. Otherwise it returns true with an empty message, including for an empty list.
 */
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Model.Comparers;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.TechnicalValuesTransformer.Core.Validators;

internal class TechnicalValuesValidator : IDataValidator<ITechnicalValueWithUnit>
{
    /// <summary>
    /// Collects every value where any of the four fields is null or empty. The display text comes
    /// from AsDisplayValue and the symbol from the value's Unit. Returns true only when nothing was
    /// collected.
    /// </summary>
    private bool AreValuesComplete(IEnumerable<ITechnicalValueWithUnit> technicalValues, out IEnumerable<ITechnicalValueWithUnit> itemsWithEmptyValues)
    {
        var emptyValues = new List<ITechnicalValueWithUnit>();
        foreach (var technicalValue in technicalValues)
        {
            if (string.IsNullOrEmpty(technicalValue.Mlfb) ||
                string.IsNullOrEmpty(technicalValue.PmdKey) ||
                string.IsNullOrEmpty(technicalValue.ValueWithUnit.AsDisplayValue()) ||
                string.IsNullOrEmpty(technicalValue.ValueWithUnit.Unit.Symbol))
            {
                emptyValues.Add(technicalValue);
            }
        }
        itemsWithEmptyValues = emptyValues;
        return !itemsWithEmptyValues.Any();
    }

    private bool HasDuplicateValues(IEnumerable<ITechnicalValueWithUnit> technicalValues, out IEnumerable<string> duplicateValuesOnMlfb)
    {
        // Groups values that TechnicalValuesComparer considers equal and keeps groups with more
        // than one member. ToList materializes them so the grouping runs once.
        var riddledWithDuplicates = technicalValues.GroupBy(item => item, new TechnicalValuesComparer()).Where(item => item.Count() > 1).ToList();
        if (riddledWithDuplicates.Any())
        {
            // Reports each duplicate group's Mlfb, taken from its key, with repeats removed. For
            // example, two groups that both have Mlfb "X" produce one "X".
            duplicateValuesOnMlfb = riddledWithDuplicates.Select(item => item.Key.Mlfb).Distinct();
            return true;
        }
        else
        {
            duplicateValuesOnMlfb = Enumerable.Empty<string>();
            return false;
        }
    }

    public bool IsValid(IReadOnlyList<ITechnicalValueWithUnit> data, out string errorMessage)
    {
        if (HasDuplicateValues(data, out var duplicateValues))
        {
            string duplicateValuesText = string.Join(", ", duplicateValues);
            errorMessage = $"Duplicate values detected in technical data. (mlfbs:{duplicateValuesText})";
            return false;
        }
        if (!AreValuesComplete(data, out var technicalValueWithEmptyValues))
        {
            // Each incomplete value is shown through its ToString, one per line.
            string technicalValuesWithEmptyValuesDetails = string.Join(Environment.NewLine, technicalValueWithEmptyValues);
            errorMessage = $"Technical data are incomplete.{Environment.NewLine}Details:{Environment.NewLine}{technicalValuesWithEmptyValuesDetails}";
            return false;
        }
        errorMessage = string.Empty;
        return true;
    }
}
