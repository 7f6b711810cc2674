/*
 * Two avoidance outcomes; Possible is 0 and therefore the value of an unset field.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

public enum LikelyhoodOfAvoidance
{
    Possible,
    /// <summary>
    /// Almost impossible
    /// </summary>
    AlmostImpossible
}
