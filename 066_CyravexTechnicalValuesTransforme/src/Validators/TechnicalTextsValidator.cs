/*
 * Validates a list of technical texts in two steps and stops at the first one that fails. The
 * duplicate check runs first, so a list with both duplicates and blank fields reports only the
 * duplicates. On failure, IsValid returns false with an explanatory message. On success it returns
 * true with an empty message, which includes an empty list.
 */
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Model.Comparers;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.TechnicalValuesTransformer.Core.Validators;

internal class TechnicalTextsValidator : IDataValidator<ITechnicalText>
{
    /// <summary>
    /// Collects every text whose Id or Language is null or empty. Returns true only when nothing
    /// was collected.
    /// </summary>
    private bool AreValuesComplete(IEnumerable<ITechnicalText> technicalTexts, out IEnumerable<ITechnicalText> itemsWithEmptyValues)
    {
        var emptyValues = new List<ITechnicalText>();
        foreach (var technicalText in technicalTexts)
        {
            if (string.IsNullOrEmpty(technicalText.Id) || string.IsNullOrEmpty(technicalText.Language))
            {
                emptyValues.Add(technicalText);
            }
        }
        itemsWithEmptyValues = emptyValues;
        return !itemsWithEmptyValues.Any();
    }

    private bool HasDuplicateValues(IEnumerable<ITechnicalText> technicalTexts, out IEnumerable<string> duplicateValuesOnId)
    {
        // Groups texts that TechnicalTextsComparer treats as equal and keeps groups of two or
        // more. ToList runs the grouping once for both Any and Select.
        var riddledWithDuplicates = technicalTexts.GroupBy(item => item, new TechnicalTextsComparer()).Where(item => item.Count() > 1).ToList();
        if (riddledWithDuplicates.Any())
        {
            // Reports the Id of each group's key, with repeats removed. For example, three equal
            // texts with Id "A" yield a single "A".
            duplicateValuesOnId = riddledWithDuplicates.Select(item => item.Key.Id).Distinct();
            return true;
        }
        else
        {
            duplicateValuesOnId = Enumerable.Empty<string>();
            return false;
        }
    }

    public bool IsValid(IReadOnlyList<ITechnicalText> data, out string errorMessage)
    {
        if (HasDuplicateValues(data, out var duplicateValues))
        {
            string duplicateValuesText = string.Join(", ", duplicateValues);
            errorMessage = $"Duplicate texts detected in technical data. (mlfbs:{duplicateValuesText})";
            return false;
        }
        if (!AreValuesComplete(data, out var technicalUnitsWithEmptyValues))
        {
            // Each incomplete text is listed through its ToString, one per line.
            string technicalTextsWithEmptyValuesDetails = string.Join(Environment.NewLine, technicalUnitsWithEmptyValues);
            errorMessage = $"Technical text are incomplete.{Environment.NewLine}Details:{Environment.NewLine}{technicalTextsWithEmptyValuesDetails}";
            return false;
        }
        errorMessage = string.Empty;
        return true;
    }
}
