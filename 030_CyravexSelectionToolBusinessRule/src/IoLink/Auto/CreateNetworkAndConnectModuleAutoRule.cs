/*
 * Auto rule that connects an IoLink device to the IO-Link network of the master module it is wired
 * to. OnDeviceSelected goes from the first article plugged in the device's racks to that article's
 * IoLink interface. From there it goes to the source of the first incoming IoLinkDevice
 * connection, and then to that master module's IoLink interface. Any missing step, or a device
 * interface that is already connected, ends the method with no change. If the master interface has
 * no network, a new, uniquely named IoLink network is created, added to the solution and connected
 * first. The changes are made directly on SolutionGraph; Then only calls the base and marks the
 * rule done.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IoLink.Auto
{
    public class CreateNetworkAndConnectModuleAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Format passed to NameHelper.CreateUniqueName together with the localized IoLink text.
        /// </summary>
        private const string UniqueFormat = "{0}_{1}";

        public CreateNetworkAndConnectModuleAutoRule()
        {
            RuleType = "Auto";
        }
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = GetDevice(deviceGraph);
            if (device == null)
            {
                return;
            }

            var plugIns = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).ToList();
            if (!plugIns.Any())
            {
                return;
            }

            var plugInArticle = plugIns.FirstOrDefault();
            if (plugInArticle == null)
            {
                return;
            }

            var deviceIoLinkInterface = plugInArticle.GetNetworkInterfaces(deviceGraph).FirstOrDefault(item => item.NetworkType == "IoLink");
            if (deviceIoLinkInterface == null)
            {
                return;
            }

            if (NetworkHelper.IsConnected(SolutionGraph, deviceIoLinkInterface))
            {
                return;
            }

            var incomingConnections = ConnectionHelper.GetDirectIncomingConnections(SolutionGraph, device).ToList();
            if (!incomingConnections.Any())
            {
                return;
            }

            // The null-conditional turns a missing IoLinkDevice connection into null, which the
            // Module type test below then rejects.
            var masterModule = incomingConnections.FirstOrDefault(item => item.ConnectionType == "IoLinkDevice")?.Source;
            if (!(masterModule is Module))
            {
                return;
            }

            var masterInterface = (masterModule as Module).GetNetworkInterfaces(SolutionGraph).FirstOrDefault(item => item.NetworkType == "IoLink");
            if (masterInterface == null)
            {
                return;
            }

            var masterNetwork = NetworkHelper.GetNetwork(SolutionGraph, masterInterface);
            if (masterNetwork == null)
            {
                masterNetwork = CreateMasterNetwork();
                NetworkHelper.Connect(SolutionGraph, masterInterface, masterNetwork);
            }

            // The device interface is set to IoLinkDevice running mode before it joins the
            // master's network.
            deviceIoLinkInterface.RunningMode = "IoLinkDevice";
            NetworkHelper.Connect(SolutionGraph, deviceIoLinkInterface, masterNetwork);
        }

        private Network CreateMasterNetwork()
        {
            var network = SolutionFactory.CreateNetwork("IoLink");
            // The names of existing IoLink networks are passed to CreateUniqueName as the names
            // the new network must not reuse.
            var networks = NetworkHelper.GetNetworks(SolutionGraph, "IoLink").Select(item => item.Name);
            string name = CreateIoLinkUniqueName(networks);
            network.Name = name;
            SolutionGraph.GetSolution().Add(network, SolutionGraph);
            return network;
        }

        private string CreateIoLinkUniqueName(IEnumerable<string> existingNames)
        {
            return NameHelper.CreateUniqueName(TextProvider.GetText("IoLink"), UniqueFormat, existingNames, true);
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<CreateNetworkAndConnectModuleAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "IoLink" == d.DeviceTypeId);
        }
    }
}
