namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Selects whether current is computed by the algorithm or read from the current map.
    /// </summary>
    public enum CurrentCalculationMethod
    {
        /// <summary>
        /// the algorithm mode
        /// </summary>
        Algorithm,

        /// <summary>
        /// the currentmap mode
        /// </summary>
        CurrentMap
    }
}
