namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

/// <summary>
/// Risk graph input for the performance level evaluation.
/// </summary>
public enum AvailabilityOfEscapeRoute
{
    /// <summary>
    /// Possible under specific conditions
    /// </summary>
    Common,
    /// <summary>
    /// Rarely possible / conditions hardly exist
    /// </summary>
    Rare,
    /// <summary>
    /// Additional avoidance measures are necessary
    /// </summary>
    Never
}
