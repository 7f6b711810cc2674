/*
 * Base class for stored filter criteria, holding a criterion id that must be non-empty.
 */
using System;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public class PersistedFilterCriteria
{
    public string CriteriaId { get; }

    public PersistedFilterCriteria(string criteriaId)
    {
        // An empty id is rejected as well, and it is still reported as ArgumentNullException.
        if (string.IsNullOrEmpty(criteriaId))
        {
            throw new ArgumentNullException(nameof(criteriaId), "criteriaId cannot be null or empty for a PersistedFilterCriteria");
        }
        CriteriaId = criteriaId;
    }
}
