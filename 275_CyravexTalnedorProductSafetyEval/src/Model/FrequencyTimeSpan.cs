/*
 * Time units ordered from Hour to Year by rising length, with None as the zero default.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public enum FrequencyTimeSpan
{
    None,
    Hour,
    Day,
    Week,
    Month,
    Year
}
