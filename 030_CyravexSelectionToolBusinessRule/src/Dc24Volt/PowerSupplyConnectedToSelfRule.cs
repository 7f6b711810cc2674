/*
 * Flags a power supply device as an error when two or more of its own network interfaces sit on
 * the same network and at least one of them supplies power. When admits only devices whose type is
 * in the power supply list. OnDeviceSelected takes the device's interfaces from its subgraph and
 * groups them by the network each belongs to in the rule's SolutionGraph. A hit records a
 * violation and retracts both the device and its subgraph from the fact locator; otherwise it
 * records a conformity.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt
{
    public class PowerSupplyConnectedToSelfRule
        : BaseDeviceRule
    {
        public PowerSupplyConnectedToSelfRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var deviceNetworkInterfaces = device.GetNetworkInterfaces(deviceGraph).ToList();

            if (AreMultipleInterfacesConnectedToSameNetwork(deviceNetworkInterfaces))
            {
                ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation() { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
            else
            {
                Conformities.Add(new Cyravex.Rule.RuleConformity() { Object = device, Rule = this });
            }
        }

        private bool AreMultipleInterfacesConnectedToSameNetwork(ICollection<NetworkInterface> networkInterfaces)
        {
            // Interfaces with no network, and interfaces on a Dc24VoltRedundancy network, are
            // dropped here, so they never count towards a violation.
            var grouped = networkInterfaces.GroupBy(ni => NetworkHelper.GetNetwork(SolutionGraph, ni))
                                           .Where(grp => grp.Key != null &&
                                                         grp.Key.NetworkType != "Dc24VoltRedundancy");

            // Example: interfaces A and B both resolve to network N and A is power supplying, so
            // N's group has two members and one supplier and the method returns true. Interfaces
            // that each sit on their own network never match.
            var multipleNetworks = grouped
                                   .Where(nis => nis.Count() > 1 && nis.Any(ni => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, ni)));

            return multipleNetworks.Any();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => DeviceTypes.PowerSupplies.GetAll().Contains(d.DeviceTypeId));
        }
    }
}
