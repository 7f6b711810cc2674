/*
 * Flags an Ethernet network when a connected device that has a current IO controller fails the
 * address check. The device's address must be IPv4, within the class C range and in its
 * controller's subnet. When walks the devices connected to the network and compares each one's
 * first Profinet interface address with the controller's first Profinet interface address and
 * subnet mask. Then takes the network stored by the base When, records one violation and retracts
 * it.
 */
using System.Linq;
using System.Net;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Net;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Ethernet
{
    /// <summary>
    /// Diese Regel prüft, ob die Netzwerkadresse des Netzes ungültig ist.
    /// </summary>
    public class InvalidAddressRule : EthernetBaseRule
    {
        /// <summary>
        /// Creates a new rule.
        /// </summary>
        public InvalidAddressRule()
            : base() => RuleType = "Error";

        /// <inheritdoc/>
        public override void Then()
        {
            base.Then();

            ISolutionGraph? graph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (graph == null)
            {
                throw new RuleException(this, "missing global: solution graph");
            }
            Network networkInterface = GetWhenResultObjects<Network>().First();
            ConstraintViolations.Add(new RuleConstraintViolation(networkInterface, this));
            FactLocator.Retract(networkInterface);
        }
        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            Network? network = GetWhenResultObjects<Network>().First();
            if (network == null)
            {
                return false;
            }

            ISolutionGraph? graph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (graph == null)
            {
                throw new RuleException(this, "missing global: solution graph");
            }

            var devices = NetworkHelper.GetConnectedDevices(graph, network);

            var invalid = false;

            try
            {
                foreach (var connectedDevice in devices)
                {
                    var controller = IoControllerHelper.GetCurrentIoController(SolutionGraph, ProductService, connectedDevice);

                    if (controller == null)
                    {
                        // A device with no current IO controller has no controller subnet to
                        // compare against, so it is never a reason to flag the network.
                        continue;
                    }

                    var controllerAddress = IPAddress.Parse(IoControllerHelper.GetFirstProfinetNetworkInterface(SolutionGraph, ProductService, connectedDevice).Address);

                    // The device address must pass the IPv4 and class C checks before the subnet
                    // comparison runs. The first device that fails ends the loop.
                    if (!IpAddressHelper.IsIpV4(controllerAddress) || !IpAddressHelper.NetworkRanges.ClassC.IsInRange(controllerAddress))
                    {
                        invalid = true;
                        break;
                    }

                    var controllerFirstNetworkInterface = IoControllerHelper.GetFirstProfinetNetworkInterface(SolutionGraph, ProductService, controller);

                    var controllerIpAddress = IPAddress.Parse(controllerFirstNetworkInterface.Address);

                    var controllerSubnetMask = IPAddress.Parse(controllerFirstNetworkInterface.SubnetMask);

                    // The subnet test uses only the controller's mask, and the device interface's
                    // own mask is not read.
                    if (!IpAddressHelper.IsInSameSubnet(controllerIpAddress, controllerAddress, controllerSubnetMask))
                    {
                        invalid = true;
                        break;
                    }


                }
            }
            catch
            {
                // Any exception during parsing or lookup also counts as invalid, for example
                // IPAddress.Parse rejecting a malformed address string. The network is then
                // flagged instead of the exception leaving When.
                invalid = true;
            }

            return invalid;
        }
    }
}
