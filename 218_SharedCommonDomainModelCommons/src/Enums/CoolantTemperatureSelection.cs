namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Coolant Temperature Selection
    /// </summary>
    public enum CoolantTemperatureSelection
    {
        /// <summary>
        /// Zero is the unset value. The catalog value is the default.
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// Catalog value
        /// </summary>
        CatalogValue = 1,

        /// <summary>
        /// Manually temperature
        /// </summary>
        Manually = 2
    }
}
