/*
 * Three levels from Impossible (0) to Likely (2), ordered by rising chance of avoidance.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;

public enum ProbabilityOfAvoidance
{
    Impossible,
    Possible,
    Likely,
}
