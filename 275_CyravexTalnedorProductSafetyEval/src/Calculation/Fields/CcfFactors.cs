/*
 * Each member's value is the factor itself, so casting to int yields 1, 2, 5 or 10, and None is 0.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    /// <summary>
    /// Common-Cause Failure Factor
    /// </summary>
    public enum CcfFactors
    {
        None,
        One = 1,
        Two = 2,
        Five = 5,
        Ten = 10
    }
}
