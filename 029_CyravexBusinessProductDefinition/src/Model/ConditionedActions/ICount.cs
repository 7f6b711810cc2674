/*
 * Exposes one read-only integer Count for an implementing type to report.
 */
namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions;

public interface ICount
{
    int Count { get; }
}
