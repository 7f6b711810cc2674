/*
 * Two exposure frequencies; Infrequent is 0, the value of an unset field.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

public enum FrequencyOfExposition
{
    Infrequent,
    Frequent
}
