namespace Cyravex.Talnedor.Product.Braumat.Business.Data
{
    /// <summary>
    /// Calculates specific count of something
    /// </summary>
    public interface IValuesCalculator
    {
        /// <summary>
        /// Returns count
        /// </summary>
        int GetCount();

        /// <summary>
        /// Returns default count
        /// </summary>
        int GetDefaultCount();

        /// <summary>
        /// Returns maximum count
        /// </summary>
        int GetMaxCount();

        /// <summary>
        /// Returns minimum count
        /// </summary>
        int GetMinCount();

        /// <summary>
        /// Precalculates remaining available count
        /// </summary>
        /// <param name="editCount">Number of things through which list of things still available is calculated</param>
        int GetAvailableCount(int editCount);
    }
}
