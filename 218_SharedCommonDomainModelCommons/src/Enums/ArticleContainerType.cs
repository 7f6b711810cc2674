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
        Gearbox
    }
}
