using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Core
{
    /// <summary>
    /// Provides methods compare different networks for compatibility.
    /// </summary>
    public static class NetworkCompatibilityHelper
    {
        /// <summary>
        /// Checks if two network types are compatible with each other.
        /// </summary>
        /// <param name="networkType1">full name of first network. Can not be null</param>
        /// <param name="networkType2">full name of second network. Can not be null</param>
        /// <returns>true if networks are compatible with each other otherwise false.</returns>
        public static bool IsCompatible(string networkType1, string networkType2)
        {
            // check if equal
            if (networkType1 == networkType2)
            {
                return true;
            }

            // check if 'Ethernet' with 'Profinet' -> compatible
            if (networkType1 == "Ethernet" && networkType2 == "Profinet")
            {
                return true;
            }

            // check if 'Profinet' with 'Ethernet' -> compatible
            if (networkType1 == "Profinet" && networkType2 == "Ethernet")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Used to check if the interface is in-active. This is typically done by graying out the respective interface or connector.
        /// One network interface is considered to be in-active if:
        /// - it is selected (obviously)
        /// - it isn't compatible with the selected interface
        /// </summary>
        /// <param name="interfaceToCheck">the network interface that needs to be checked.</param>
        /// <param name="selectedInterface">network interface that just got selected</param>
        /// <returns>true if the network interface is declared as in-active, otherwise false.</returns>
        public static bool IsInactive(NetworkInterface interfaceToCheck, NetworkInterface selectedInterface)
        {
            // check selected interface
            if (interfaceToCheck == selectedInterface)
            {
                return true;
            }

            // check compatibility to selected network type
            return !IsCompatible(interfaceToCheck.NetworkType, selectedInterface.NetworkType);
        }

        public static bool IsInactive(ISolutionGraph solutionGraph, Device device, NetworkInterface selectedInterface,
            ICollection<NetworkInterface> inactiveNetworkInterfaces, IEnumerable<string> networkTypes)
        {
            // A device counts as inactive when it holds the selected interface or all its
            // interfaces of the given network types are already inactive. A device with no such
            // interfaces is inactive, since All is true for an empty list.
            var nis = device.GetNetworkInterfaces(solutionGraph).Where(n => networkTypes.Contains(n.NetworkType)).ToList();
            return nis.Contains(selectedInterface) || nis.All(inactiveNetworkInterfaces.Contains);
        }

        /// <summary>
        /// Same rule for ports, but a device with the high availability and redundancy property
        /// stays active, so it can connect to itself.
        /// </summary>
        public static bool IsInactive(ISolutionGraph solutionGraph, Device device, Port selectedPort, ICollection<Port> inactivePorts, IEnumerable<string> networkTypes)
        {
            var ports = device.GetNetworkInterfaces(solutionGraph).Where(n => networkTypes.Contains(n.NetworkType)).ToList()
                              .SelectMany(ni => NetworkHelper.GetPorts(solutionGraph, ni)).ToList();
            return (ports.Contains(selectedPort) || ports.All(inactivePorts.Contains))
                   && !IsAllowedForSelfConnection(device);
        }

        /// <summary>
        /// Read from the device property "HighAvailabilityAndRedundancy".
        /// </summary>
        private static bool IsAllowedForSelfConnection(Device device)
        {
            return device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();
        }

        /// <summary>
        /// Used to check for a port, if it inactive. This is typically done by graying out the respective port.
        /// A port is considered to be in-active if:
        /// - it is selected (obviously)
        /// - it's plug types aren't matching
        /// </summary>
        /// <param name="portToCheck">the port that needs to be checked.</param>
        /// <param name="selectedPort">port that just got selected</param>
        /// <returns>true if the port is declared as in-active, otherwise false.</returns>
        public static bool IsInactive(Port portToCheck, Port selectedPort)
        {
            // check selected port
            if (portToCheck == selectedPort)
            {
                return true;
            }
            
            // check compatibility to selected plug types
            return portToCheck.PlugTypeGroup != selectedPort.PlugTypeGroup;
        }
    }
}
