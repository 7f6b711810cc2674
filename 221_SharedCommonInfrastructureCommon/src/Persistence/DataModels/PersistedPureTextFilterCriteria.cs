/*
 * Stored filter criterion that matches on a free text value, in addition to the id required by its
 * base class.
 */
namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public class PersistedPureTextFilterCriteria : PersistedFilterCriteria
{
    public string TextValue { get; }

    public PersistedPureTextFilterCriteria(string criteriaId, string textValue)
        : base(criteriaId)
    {
        TextValue = textValue;
    }
}
