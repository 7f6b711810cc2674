namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    /// <summary>
    /// The kernel needs only whether the testing channel's MTTFd reaches 50 years, not the exact
    /// value.
    /// </summary>
    public enum TestingChannelMttfd
    {
        /// <summary>
        /// MTTFd of the testing channel &lt; 50
        /// </summary>
        Smaller50,
        /// <summary>
        /// MTTFd of the testing channel >= 50
        /// </summary>
        GreaterOrEqual50
    }
}
