namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    /// <summary>
    /// Common cause failure points
    /// </summary>
    public enum CcfPoints
    {
        /// <summary>
        /// Only the threshold of 65 points matters to the calculation, so the score is reduced to
        /// below or at least 65.
        /// </summary>
        Smaller65,
        GreaterOrEqual65
    }
}
