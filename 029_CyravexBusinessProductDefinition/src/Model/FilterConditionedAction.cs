/*
 * Conditioned-action filter choices; All is zero and therefore the default.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum FilterConditionedAction
    {
        All,
        Executed,
        ExecutedChange
    }
}
