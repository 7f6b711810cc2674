/*
 * Two injury severities; Light is 0, the default of an unset field.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

public enum SeverityOfInjury
{
    Light,
    Serious
}
