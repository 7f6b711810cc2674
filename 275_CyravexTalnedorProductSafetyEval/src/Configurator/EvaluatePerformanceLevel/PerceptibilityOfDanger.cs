namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

/// <summary>
/// Same three steps as AvailabilityOfEscapeRoute, rated for how well the danger can be perceived.
/// </summary>
public enum PerceptibilityOfDanger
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
