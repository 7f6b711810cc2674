/*
 * Offers the bus addresses still free on a network and the running modes a network interface
 * supports, reading the network, articles and interface properties from the solution graph and
 * product service.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.OtherDevice;

namespace Cyravex.Business.SelectionTool.Specific.Network
{
    public static class ProfibusHelper
    {
        private const int MaxAddressCount = 126;

        /// <summary>
        /// The address space will be defined by 0 to MaxAddressCount - number of devices in the network
        /// </summary>
        /// <param name="solutionGraph">the complete solution</param>
        /// <param name="network">the network</param>
        public static List<string> GetAddressSpace(ISolutionGraph solutionGraph, Model.Network.Network network, string currentAddress)
        {
            // Range(0, 126) yields the strings 0 to 125, 126 entries, formatted invariantly so
            // they match the address strings compared below.
            var result = Enumerable.Range(0, MaxAddressCount).Select(num => num.ToString(CultureInfo.InvariantCulture)).ToList();

            if (null == network)
            {
                return result;
            }

            var usedAddresses = Model.Network.NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).ToList().Select(port => port.Address).ToList();

            // The caller's own address is removed once from the used list so it stays selectable.
            // Example: used 3 and 5 with current 5 leaves only 3 excluded.
            if (!string.IsNullOrEmpty(currentAddress))
            {
                usedAddresses.Remove(currentAddress);
            }

            // Except also drops duplicates and keeps the ascending order from 0.
            result = result.Except(usedAddresses).ToList();

            return result;
        }

        public static IEnumerable<string> GetRunningModes(ISolutionGraph solutionGraph, IProductService productService, NetworkInterface networkInterface, string deviceTypeId)
        {
            // OtherDevice interfaces are answered by OtherDeviceHelper without looking up an
            // article.
            if (deviceTypeId == "OtherDevice")
                return OtherDeviceHelper.GetRunningModes(networkInterface);

            var article = Model.Network.NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);

            // Null, not an empty list, is returned when no article or no interface properties are
            // found.
            if (null == article)
            {
                return null;
            }


            var networkInterfaceProperties =
                productService.GetNetworkInterfaceProperties(article.Mlfb, networkInterface, deviceTypeId);

            if (networkInterfaceProperties == null)
            {
                return null;
            }

            var runningModes = new List<string>();

            // The nullable flags are compared with true, so a null flag counts as unset; the list
            // is empty when neither flag is set.
            if (networkInterfaceProperties.RunningModeMaster == true)
                runningModes.Add("Master");
            if (networkInterfaceProperties.RunningModeSlave == true)
                runningModes.Add("Slave");

            return runningModes;
        }
    }
}
