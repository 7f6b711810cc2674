/*
 * Connects power-supply accessories to a DC 24 V network that was named in advance in the one-shot
 * property ConnectWithDc24VoltNetwork. The rule waits until CreateDc24VoltNetworkInterfaceAutoRule
 * is done, so that the interfaces already exist. For each accessory whose article maps to a
 * power-supply device type, it takes the first unconnected direct Dc24Volt interface. It then
 * resolves the requested network by id in the global solution graph and connects the two. The
 * device sub-graph is replaced afterwards, and Then marks the rule done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto
{
    public class ConnectPowerSupplyWithNetworkAutoRule : BaseDeviceAutoRule
    {
        private static NetworkInterface? GetFreeDc24VoltInterface(ISolutionGraph solutionGraph, Accessory powerSupply)
        {
            // This looks only at direct interfaces and returns null when every Dc24Volt interface
            // already belongs to a network.
            return powerSupply.GetNetworkInterfacesDirect(solutionGraph)
                .Where(IsDc24VoltInterface)
                .FirstOrDefault(networkInterface => IsNotConnected(solutionGraph, networkInterface));
        }

        private static Network? GetNetworkToConnectTo(Accessory powerSupply, ISolutionGraph solutionGraph)
        {
            if (!powerSupply.ContainsKey("ConnectWithDc24VoltNetwork"))
            {
                return null;
            }

            string? networkId = powerSupply["ConnectWithDc24VoltNetwork"] as string;
            // The request is removed before the lookup, so it is used once even if no network is
            // found; a value that is not a string is also removed and yields null.
            powerSupply.RemoveProperty("ConnectWithDc24VoltNetwork");

            if (networkId == null)
            {
                return null;
            }

            // The id is matched against any identifiable in the graph; if it belongs to something
            // other than a Network, the as cast gives null and the accessory stays unconnected.
            return solutionGraph.GetIdentifiables(
                identifiable => identifiable.Id == networkId).FirstOrDefault() as Network;
        }

        private static bool IsDc24VoltInterface(NetworkInterface networkInterface)
        {
            return networkInterface.NetworkType == "Dc24Volt";
        }

        private static bool IsNotConnected(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return NetworkHelper.GetNetwork(solutionGraph, networkInterface) == null;
        }

        private bool IsPowerSupply(Accessory accessory)
        {
            // An accessory counts as a power supply if any device type of its Mlfb, looked up
            // without edition filtering, is a power-supply type.
            return ProductService.GetDeviceTypeIdsForArticle(accessory.Mlfb,
                    Cyravex.Business.EditionsFilterMode.None)
                .Intersect(DeviceTypes.PowerSupplies.GetAll())
                .Any();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Interfaces and networks are looked up in the global graph, not in the per-device
            // graph.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                return;
            }

            foreach (var powerSupply in
                     deviceGraph.GetAccessories(device)
                         .Where(IsPowerSupply))
            {
                var networkInterface = GetFreeDc24VoltInterface(solutionGraph, powerSupply);
                if (null == networkInterface)
                {
                    // Without a free interface this power supply is skipped; the remaining power
                    // supplies of this device are still handled.
                    continue;
                }

                // This runs only after a free interface was found, so an accessory without one
                // keeps its ConnectWithDc24VoltNetwork property for a later pass.
                var network = GetNetworkToConnectTo(powerSupply, solutionGraph);
                if (null == network)
                {
                    continue;
                }

                NetworkHelper.Connect(solutionGraph, networkInterface, network);
            }

            // The sub-graph is replaced even when nothing was connected in this pass.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<ConnectPowerSupplyWithNetworkAutoRule>();
        }

        public override bool When()
        {
            // Until the interface rule is done this returns false, before any device is visited.
            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }

            if (base.When())
            {
                IterateDevices(d => DeviceTypes.PowerSupplies.GetAll().Contains(d.DeviceTypeId));
            }

            return true;
        }
    }
}
