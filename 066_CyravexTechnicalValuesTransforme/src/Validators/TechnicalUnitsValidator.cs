/*
 * Validates a list of technical units: first for duplicates under TechnicalUnitsComparer, then for
 * units missing PmdKey or Unit. Only the first failing check is reported through errorMessage. A
 * list that passes both checks, including an empty list, is valid and gets an empty message.
 */
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Model.Comparers;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.TechnicalValuesTransformer.Core.Validators;

internal class TechnicalUnitsValidator : IDataValidator<ITechnicalUnit>
{
    /// <summary>
    /// Gathers every unit whose PmdKey or Unit is null or empty. The result is true only when there
    /// are none.
    /// </summary>
    private bool AreValuesComplete(IEnumerable<ITechnicalUnit> technicalUnits, out IEnumerable<ITechnicalUnit> itemsWithEmptyValues)
    {
        var emptyValues = new List<ITechnicalUnit>();
        foreach (var techncialUnit in technicalUnits)
        {
            if (string.IsNullOrEmpty(techncialUnit.PmdKey) || string.IsNullOrEmpty(techncialUnit.Unit))
            {
                emptyValues.Add(techncialUnit);
            }
        }
        itemsWithEmptyValues = emptyValues;
        return !itemsWithEmptyValues.Any();
    }

    private bool HasDuplicateValues(IEnumerable<ITechnicalUnit> technicalUnits, out IEnumerable<string> duplicateValuesOnPmdKey)
    {
        // Groups units by TechnicalUnitsComparer equality; any group with more than one member
        // counts as a duplicate. ToList evaluates the grouping once.
        var riddledWithDuplicates = technicalUnits.GroupBy(item => item, new TechnicalUnitsComparer()).Where(item => item.Count() > 1).ToList();
        if (riddledWithDuplicates.Any())
        {
            // Lists the PmdKey of each duplicate group's key, with repeats removed. For example,
            // two groups both keyed "K1" give just "K1".
            duplicateValuesOnPmdKey = riddledWithDuplicates.Select(item => item.Key.PmdKey).Distinct();
            return true;
        }
        else
        {
            duplicateValuesOnPmdKey = Enumerable.Empty<string>();
            return false;
        }
    }

    public bool IsValid(IReadOnlyList<ITechnicalUnit> data, out string errorMessage)
    {
        if (HasDuplicateValues(data, out var duplicateValues))
        {
            string duplicateValuesText = string.Join(", ", duplicateValues);
            errorMessage = $"Duplicate values detected in technical data. (mlfbs:{duplicateValuesText})";
            return false;
        }
        if (!AreValuesComplete(data, out var technicalUnitsWithEmptyValues))
        {
            // Each incomplete unit appears through its ToString, one per line.
            string technicalUnitsWithEmptyValuesDetails = string.Join(Environment.NewLine, technicalUnitsWithEmptyValues);
            errorMessage = $"Technical data are incomplete.{Environment.NewLine}Details:{Environment.NewLine}{technicalUnitsWithEmptyValuesDetails}";
            return false;
        }
        errorMessage = string.Empty;
        return true;
    }
}
