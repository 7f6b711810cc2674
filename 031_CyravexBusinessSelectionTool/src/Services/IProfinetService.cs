using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides methods for profinet network handling.
    /// </summary>
    public interface IProfinetService
    {
        /// <summary>
        /// Determines whether [is i o controller allowed to] [the specified network interface].
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="networkInterface">The network interface.</param>
        /// <returns>True when device is able to be io device, false otherwise.</returns>
        bool CanBeIoDevice(Device device, NetworkInterface networkInterface);

        /// <summary>
        /// Determines whether [is i o controller allowed to] [the specified network interface].
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="device">The device.</param>
        /// <param name="networkInterface">The network interface.</param>
        /// <returns>True when device is able to be io controller, false otherwise.</returns>
        bool CanBeIoController(ISolutionGraph graph, Device device, NetworkInterface networkInterface);
    }
}
