namespace Shared.Common.DomainModel.Commons.DriveCliq
{
    /// <summary>
    /// Different types for topology.
    /// </summary>
    public enum TopologyType
    {
        /// <summary>
        /// Default topology type.
        /// </summary>
        None = 0,

        /// <summary>
        /// DriveCliQ topology for single-axis converter modules.
        /// </summary>
        SingleAxis = 1,

        /// <summary>
        /// DriveCliQ topology for multi-axis converter modules.
        /// </summary>
        MultiAxis = 2
    }
}
