/*
 * Supplies the default ConnectorType and translates a ConnectorType into its matching
 * DriveCliqConnector, falling back to None for any type without a mapping.
 */
using System.Resources;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension class for the enumeration <see cref="ConnectorType"/>.
    /// </summary>
    public static class ConnectorTypeEnumExtension
    {
        /// <summary>
        /// M12Ip67 is the default, and ToDriveCliqConnector maps it to M12PlugIP67.
        /// </summary>
        public static ConnectorType GetDefaultValue() => ConnectorType.M12Ip67;

        /// <summary>
        /// Maps the selected type of connector onto the 'DriveCliqConnector'-type.
        /// </summary>
        public static DriveCliqConnector ToDriveCliqConnector(this ConnectorType connectorType)
        {
            switch (connectorType)
            {
                case ConnectorType.M12Ip67:
                    return DriveCliqConnector.M12PlugIP67;
                case ConnectorType.M17Ip67:
                    return DriveCliqConnector.M17FullThreadPlugIP67;
                case ConnectorType.Rj45Ip67:
                    return DriveCliqConnector.RJ45SocketIP67;
            }

            // Reached for every ConnectorType except the three mapped ones, including integers
            // cast outside the declared members, so callers must handle None.
            return DriveCliqConnector.None;
        }
    }
}
