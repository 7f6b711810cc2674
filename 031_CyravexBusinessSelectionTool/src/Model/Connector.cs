namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines an enumeration denoting connectors of articles/devices. An antenna / an electrical plug
    /// </summary>
    public enum ConnectorTypes
    {
        /// <summary>
        /// Connector By Antenna
        /// </summary>
        Antenna,

        /// <summary>
        /// Connector By Plug
        /// </summary>
        Plug
    }

    /// <summary>
    /// Defines a connector of an article/device.
    /// </summary>
    public interface IConnector : IIdentifiable<string>, IReadOnlyIdentifiable<string>, Cyravex.Graph.INode
    {
        /// <summary>
        /// Gets the type of the connector.
        /// </summary>
        ConnectorTypes ConnectorType { get; }
    }
}
