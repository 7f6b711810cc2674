/*
 * Immutable description of a network interface: its name, position, interface type and port
 * definitions, as passed to IArticle.CreateNetworkInterface.
 */
using System.Collections.Generic;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public class NetworkInterfaceDefinition
    {
        public NetworkInterfaceDefinition(
            string name,
            int position,
            NetworkInterfaceType networkInterfaceType,
            IEnumerable<NetworkPortDefinition> portDefinitions)
        {
            Name = name;
            Position = position;
            NetworkInterfaceType = networkInterfaceType;
            // The port sequence is kept as the same reference and is not enumerated here, so a
            // lazy query runs again each time PortDefinitions is enumerated.
            PortDefinitions = portDefinitions;
        }

        public string Name { get; }

        public NetworkInterfaceType NetworkInterfaceType { get; }

        public IEnumerable<NetworkPortDefinition> PortDefinitions { get; }

        public int Position { get; }
    }
}
