/*
 * Five exposure frequencies ordered from most to least frequent, so a larger integer means rarer
 * exposure.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;

public enum FrequencyOfExposition
{
    // Exposition time
    MoreThanOncePerHour,
    MoreThanOncePerDay,
    MoreThanOnceInTwoWeeks,
    MoreThanOncePerYear,
    LessThanOncePerYear
}
