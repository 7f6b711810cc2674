namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Hub type of DriveCliq hub module
    /// </summary>
    public enum DriveCliqHubType
    {
        /// <summary>
        /// Hub type DMC20, max 10 connectors
        /// </summary>
        DMC20 = 0,

        /// <summary>
        /// Hub type DME20, max 5 connectors
        /// </summary>
        DME20 = 1
    }
}
