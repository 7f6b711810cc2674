namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// drive over view sorting options
    /// </summary>
    public enum DriveOverViewSorting
    {
        /// <summary>
        /// standard sorting
        /// </summary>
        Standard,

        /// <summary>
        /// sort by group
        /// </summary>
        ByGroup,

        /// <summary>
        /// sort by dc link
        /// </summary>
        ByDcLink,

        /// <summary>
        /// sort by controller
        /// </summary>
        ByController
    }
}
