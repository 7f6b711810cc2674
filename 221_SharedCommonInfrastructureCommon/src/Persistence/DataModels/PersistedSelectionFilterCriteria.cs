/*
 * Stored filter criterion that lists the values selected for one filter id.
 */
using System;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public class PersistedSelectionFilterCriteria : PersistedFilterCriteria
{
    public List<string> SelectedValues { get; }

    public PersistedSelectionFilterCriteria(string criteriaId, List<string> selectedValues)
        : base(criteriaId)
    {
        // A null list throws, but an empty list is accepted.
        SelectedValues = selectedValues ?? throw new ArgumentNullException(nameof(selectedValues), "Selection Filter with null list for the selectedValues does not make any sense.");
    }
}
