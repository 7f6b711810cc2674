using Cyravex.Business.ProductDefinition.Model.ConditionedActions;

namespace Cyravex.Business.ProductDefinition.Exceptions;

/// <summary>
/// Thrown when a conditioned action cannot be processed; names the action that failed.
/// </summary>
public class ConditionedActionProcessingException : Exception
{
    public ConditionedActionProcessingException(string message, Exception innerException, ConditionedAction conditionedAction)
        : base(message, innerException)
    {
        ConditionedAction = conditionedAction;
    }

    public ConditionedAction ConditionedAction { get; }
}
