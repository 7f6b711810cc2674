using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.UI.Backend.Models
{
    /// <summary>
    /// Data container for cable configuration information.
    /// </summary>
    public record CableConfigurationData
    {
        /// <summary>
        /// Gets the type of connection for which the cable is being configured.
        /// </summary>
        public required ArticleAtConnectionType ConnectionType { get; init; }

        /// <summary>
        /// Gets the selected cable configuration option.
        /// </summary>
        public CableConfigurationOptions ConfigurationOption { get; init; }

        /// <summary>
        /// Gets the connector type for the bushing cable, if specified.
        /// </summary>
        public DriveCliqAccessoryType? BushingCableConnectorType { get; init; }

        /// <summary>
        /// Gets the connector type for the first extension connector.
        /// </summary>
        public DriveCliqExtensionConnectorType? FirstExtensionConnectorType { get; init; }

        /// <summary>
        /// Gets the connector type for the second extension connector.
        /// </summary>
        public DriveCliqExtensionConnectorType? SecondExtensionConnectorType { get; init; }

        /// <summary>
        /// Gets the order number for the basic cable.
        /// </summary>
        public string BasicCableOrderNumber { get; init; }

        /// <summary>
        /// Gets the order number for the first extension cable.
        /// </summary>
        public string FirstExtensionCableOrderNumber { get; init; }

        /// <summary>
        /// Gets the length of the cable.
        /// </summary>
        public double CableLength { get; init; }
    }
}
