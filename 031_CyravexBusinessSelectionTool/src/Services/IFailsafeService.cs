namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides information about failsafe products.
    /// </summary>
    public interface IFailsafeService
    {
        /// <summary>
        /// Determines whether a product is failsafe.
        /// </summary>
        /// <param name="mlfb"> The MLFB of the product. </param>
        /// <returns> True if the product is failsafe, else false. </returns>
        bool IsFailsafe(string mlfb);

        /// <summary>
        /// Determines whether a product is SIL3.
        /// </summary>
        /// <param name="mlfb"> The MLFB of the product. </param>
        bool IsSil3(string mlfb);
    }
}
