/*
 * For "ET200_MP" devices, finds interface modules plugged in racks that also belong to the
 * "direct" article group. Every port on their network interfaces that has no connector gets a
 * "Plug" connector plus a physical connection. Connectors are added to the global solution graph
 * rather than to the per-device graph. So when at least one port changed,
 * RuleHelper.ReplaceDeviceSubGraph rebuilds the device's subgraph from the global graph. When
 * marks the rule done on every evaluation, which AllAutoRulesCompletedRule checks for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{
    /// <summary>
    /// In LogonBasic kann kein Opennessobjekt für einen Plug erzeugt werden, deshalb fügt diese Regel einen zum Gerätegraph hinzu
    /// </summary>
    public class AddPlugForDirectConnectionAutoRule : BaseDeviceAutoRule
    {
        public AddPlugForDirectConnectionAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Returns true if any port received a connector. Ports that already have one are left
        /// untouched, so running again adds no second connector.
        /// </summary>
        private static bool AddConnectionWithConnectorToGraph(IEnumerable<Port> ports, ISolutionGraph solutionGraph)
        {
            bool onePortEnhanced = false;
            foreach (var port in ports)
            {
                if (port.Connector == null)
                {
                    var connector = NetworkHelper.AddConnector(solutionGraph, port, "Plug");
                    // The connection is created with the new connector passed as both of its ends.
                    PhysicalConnection connection = SolutionFactory.CreatePhysicalConnection(connector, connector as Identifiable);
                    solutionGraph.AddEdge(connection);
                    onePortEnhanced = true;
                }
            }

            return onePortEnhanced;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = GetDevice(deviceGraph);
            if (device == null)
            {
                return;
            }

            // The null-conditional keeps a null result from the helper from throwing; it is
            // treated like an empty list.
            var im = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService)?.ToList();

            if (im == null || !im.Any())
            {
                return;
            }

            var directIms = im.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "direct")).ToList();

            if (!directIms.Any())
            {
                return;
            }

            // The connectors go into the global graph, and a missing one raises
            // NullReferenceException instead of being skipped.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
				throw new NullReferenceException("solutionGraph");

            var onePortEnhanced = false;

            foreach (var directIm in directIms)
            {
                var networkInterfaces = directIm.GetNetworkInterfaces(deviceGraph);
                var ports = networkInterfaces.Select(networkInterface => NetworkHelper.GetPorts(deviceGraph, networkInterface));

                foreach (var po in ports)
                {
                    // The |= keeps the flag true once any port of any direct module was enhanced.
                    onePortEnhanced |= AddConnectionWithConnectorToGraph(po, solutionGraph);
                }
            }

            if (onePortEnhanced)
            {
                // The subgraph is replaced only when something was added, which avoids needless
                // rebuilds.
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            var iterateDevices = IterateDevices(d => "ET200_MP" == d.DeviceTypeId);

            // Marked done before returning, whatever IterateDevices yielded, even when no device
            // matches.
            MarkAsDone<AddPlugForDirectConnectionAutoRule>();

            return iterateDevices;
        }
    }
}
