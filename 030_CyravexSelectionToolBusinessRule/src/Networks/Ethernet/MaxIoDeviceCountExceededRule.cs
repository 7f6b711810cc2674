/*
 * Flags an Ethernet network when a device on it has more IO devices connected than its Profinet
 * interface allows. When checks each device connected to the network and stops at the first one
 * whose IO device count exceeds the limit from GetMaxIoDevices. It stores the network, that device
 * and the limit in WhenResults. Then reads those three back by type, records one violation on the
 * network carrying the device name and the limit, and retracts the network.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Ethernet
{
    /// <summary>
    /// Diese Regel prüft, ob die erlaubte Anzahl der Profinet-Peripherie überschritten wird.
    /// </summary>
    public class MaxIoDeviceCountExceededRule : EthernetBaseRule
    {
        /// <summary>
        /// Creates a new rule.
        /// </summary>
        public MaxIoDeviceCountExceededRule()
            : base() => RuleType = "Error";

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            ISolutionGraph? graph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (graph == null)
            {
                throw new RuleException(this, "missing solution graph");
            }
            Network? network = FactLocator.Resolve<Network>(this).FirstOrDefault();
            if (network == null)
            {
                return false;
            }

            var connectedDevices = NetworkHelper.GetConnectedDevices(SolutionGraph, network);
            
            foreach (var device in connectedDevices)
            {
                var ioDeviceCount = IoControllerHelper.GetConnectedIoDevices(SolutionGraph, device).Count();
                // Devices with no connected IO devices are skipped, so the interface and limit
                // lookups only run for devices that have IO devices attached.
                if (ioDeviceCount > 0)
                {
                    var profinetIoControllerInterface = IoControllerHelper.GetFirstProfinetNetworkInterface(SolutionGraph, ProductService, device);
                    var maxIODevices = GetMaxIoDevices(SolutionGraph, profinetIoControllerInterface, device.DeviceTypeId);
                    // The limit is inclusive: with a limit of 128, 128 connected IO devices pass
                    // and 129 make the rule match.
                    if (maxIODevices < ioDeviceCount)
                    {
                        // Then looks these up by type (Network, Device, int) and takes the first
                        // of each, so all three must be added before returning true.
                        WhenResults.Add(new RuleConstraintViolation(network, this));
                        WhenResults.Add(new RuleConstraintViolation(device, this));
                        WhenResults.Add(new RuleConstraintViolation(maxIODevices, this));

                        return true;
                    }
                }
            }
            return false;
        }

        /// <inheritdoc/>
        public override void Then()
        {
            base.Then();
            var network = GetWhenResultObjects<Network>().First();

            var device = GetWhenResultObjects<Device>().First();

            var maxIODevices = GetWhenResultObjects<int>().First();

            ConstraintViolations.Add(new RuleConstraintViolation(network, this) { InvolvedObjects = [device.Name,  maxIODevices] });

            FactLocator.Retract(network);
        }

        /// <summary>
        /// Ermittelt die maximale Anzahl von IO-Geräten für den angegebenen IO-Controller.
        /// </summary>
        /// <param name="solutionGraph">Das Lösungsgraph-Objekt.</param>
        /// <param name="ioControllerInterface">Das Netzwerkinterface des IO-Controllers.</param>
        /// <param name="deviceTypeId">Die Gerätetyp-ID.</param>
        /// <returns>Die maximale Anzahl von IO-Geräten.</returns>
        private int GetMaxIoDevices(
            ISolutionGraph solutionGraph,
            NetworkInterface ioControllerInterface,
            string deviceTypeId)
        {
            // These two device type ids, like a missing Slaves value below, fall back to the
            // shared UnknownDeviceTypeNetworking.MaxIoDevices limit.
            if (deviceTypeId == "UnknownDeviceType" || deviceTypeId == "OtherDevice")
            {
                return UnknownDeviceTypeNetworking.MaxIoDevices;
            }
            var iocLocalArticle = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, ioControllerInterface);

            // The limit comes from the product's network interface properties, looked up by the
            // article's Mlfb, the controller interface and the device type id.
            var slaves = ProductService.GetNetworkInterfaceProperties(iocLocalArticle.Mlfb, ioControllerInterface, deviceTypeId).Slaves;
            if (slaves == null)
            {
                return UnknownDeviceTypeNetworking.MaxIoDevices;
            }
            return slaves.Value;
        }

    }
}
