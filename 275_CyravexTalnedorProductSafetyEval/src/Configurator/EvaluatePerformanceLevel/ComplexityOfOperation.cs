namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

/// <summary>
/// Risk graph input describing how demanding the operation is for the performance level evaluation.
/// </summary>
public enum ComplexityOfOperation
{
    /// <summary>
    /// Low complexity of operation possible
    /// </summary>
    Low,
    /// <summary>
    /// Medium to high complexity of operation necessary
    /// </summary>
    MediumToHigh
}
