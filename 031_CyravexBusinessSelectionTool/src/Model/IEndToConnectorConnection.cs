using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines an edge between an end point with a connector and a connector.
    /// </summary>
    /// <typeparam name="TEndPoint">the type of the end point.</typeparam>
    /// <typeparam name="TPort">the type of the port.</typeparam>
    /// <typeparam name="TConnector">the type of the connector.</typeparam>
    public interface IEndToConnectorConnection<out TEndPoint, out TPort, out TConnector>
    {
        /// <summary>
        /// Gets the end point.
        /// </summary>
        /// <value>the end point.</value>
        TEndPoint EndPoint { get; }

        /// <summary>
        /// Gets the connector.
        /// </summary>
        /// <value>the connector.</value>
        TConnector Connector { get; }

        /// <summary>
        /// The port index of the connector
        /// </summary>
        TPort Port { get; }
    }
}
