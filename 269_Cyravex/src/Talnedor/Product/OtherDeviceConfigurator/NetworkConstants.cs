// NetworkConstants: network constants the other-device configurator checks against (missing from the first commit).
using System.Linq;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator;

/// <summary>
/// Network constants of the other-device configurator.
/// </summary>
public static class NetworkConstants
{
    /// <summary>
    /// Plug types of network ports.
    /// </summary>
    public static class PlugType
    {
        /// <summary>
        /// A plug type is valid when one of the configurator's network types offers it for its ports.
        /// </summary>
        public static bool IsValidPlugType(string plugType)
        {
            return NetworkInterfaceLogic.AvailableNetworkTypes()
                .SelectMany(NetworkInterfaceLogic.GetPossiblePortTypes)
                .Contains(plugType);
        }
    }
}
