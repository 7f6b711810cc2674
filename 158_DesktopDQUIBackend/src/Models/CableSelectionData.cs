using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Backend.Models
{
    /// <summary>
    /// Data container for cable selection information.
    /// </summary>
    public sealed record CableSelectionData
    {
        /// <summary>
        /// Gets the connector configuration containing endpoints and connections.
        /// </summary>
        public CableConnectorsConfiguration? ConnectorsConfiguration { get; init; }

        /// <summary>
        /// Gets the order number for the basic cable.
        /// </summary>
        public string BasicCableOrderNumber { get; init; }

        /// <summary>
        /// Gets a value indicating whether the basic cable is bundled.
        /// </summary>
        public bool IsBasicCableBundled { get; init; }

        /// <summary>
        /// Gets the order number for the first extension cable.
        /// </summary>
        public string FirstExtensionCableOrderNumber { get; init; }

        /// <summary>
        /// Gets the order number for the second extension cable.
        /// </summary>
        public string SecondExtensionCableOrderNumber { get; init; }
    }
}
