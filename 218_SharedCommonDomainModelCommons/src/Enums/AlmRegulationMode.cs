namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// AlmRegulationMode Selection
    /// </summary>
    public enum AlmRegulationMode
    {
        /// <summary>
        /// Active
        /// </summary>
        Active = 0,

        /// <summary>
        /// Smart
        /// </summary>
        Smart,

        /// <summary>
        /// Maximum
        /// </summary>
        Maximum
    }
}
