namespace Shared.Common.DomainModel.Commons.DriveCliq
{
    /// <summary>
    /// enum extension methods for the DriveCliqConnector.
    /// </summary>
    public static class DriveCliqConnectorExtensions
    {
        /// <summary>
        /// Determines whether the specified connector is a IP20 connector.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>
        ///   <c>true</c> if the specified connector is IP20; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsIP20(this DriveCliqConnector connector) => connector == DriveCliqConnector.RJ45PlugIP20
            || connector == DriveCliqConnector.RJ45SocketIP20
            || connector == DriveCliqConnector.IxPlugIP20
            || connector == DriveCliqConnector.IxSocketIP20;

        /// <summary>
        /// Determines whether the specified connector is IP67.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>
        ///   <c>true</c> if the specified connector is IP67; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsIP67(this DriveCliqConnector connector) => (connector != DriveCliqConnector.None) && !connector.IsIP20();
    }
}
