/*
 * Five levels ordered from Often (0) to Negligible (4), falling in likelihood.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;

public enum ProbabilityOfOccurence
{
    Often,
    Likely,
    Possible,
    Rare,
    Negligible
}
