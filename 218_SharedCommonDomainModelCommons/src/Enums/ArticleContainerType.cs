namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    ///  Article container type of used case
    /// </summary>
    public enum ArticleContainerType
    {
        /// <summary>
        /// Motor container_type
        /// </summary>
        Motor,

        /// <summary>
        /// Converter container_type
        /// </summary>
        Converter,

        /// <summary>
        /// Gearbox container_type
        /// </summary>
        Gearbox,

        // The further containers of 180's motor device (ArticleContainerTypeExtensions names them).
        Inverter = 3,
        AdapterGearbox = 4,
        MaterialContainer = 5
    }
}
