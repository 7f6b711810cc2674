/*
 * Adds a "Plug" connector to each connector-less port of one fixed accessory article in ET200_SP
 * devices, then rebuilds the changed device subgraphs. When accepts only devices whose
 * DeviceTypeId is "ET200_SP" and records each selected device graph as a constraint tied to this
 * rule. Then needs the global ISolutionGraph from the fact locator. It walks the ISolutionGraph
 * when-result objects and, for each, finds accessories in the "BusAdapter" and "direct" article
 * groups, keeps those with the fixed article number, and adds connectors to the global graph. A
 * RulePassedFact for this rule is inserted once after all devices, whether or not anything
 * changed.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Extensions;
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

public class AddPlugForDirectConnectionAutoRule : BaseDeviceAutoRule
{
    public AddPlugForDirectConnectionAutoRule()
    {
        RuleType = "Auto";
    }
    public override void Then()
    {
        base.Then();
        // The global graph receives the new connectors and edges, while each per-device graph is
        // only read. Without the global graph the rule stops before any device is touched.
        ISolutionGraph? solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (null == solutionGraph)
        {
            throw new NullReferenceException("solutionGraph");
        }

        foreach (ISolutionGraph deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            // Reset for each device, so only device graphs that actually received a connector are
            // replaced.
            bool changed = false;
            Device? device = GetDevice(deviceGraph);
            if (null == device)
            {
                throw new RuleException(this, "Device is null");
            }

            if (null == deviceGraph)
            {
                throw new RuleException(this, "solutiongraph is null");
            }

            var accessories = SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device,
                new List<string> {"BusAdapter", "direct"}, deviceGraph, ProductService, null).ToList();
            if (accessories.Any())
            {
                var accessoriesTest = accessories.Where((Accessory tm) => tm.Mlfb == "6ES7193-6AF00-0AA0");
                foreach (var accessory in accessoriesTest)
                {
                    foreach (NetworkInterface networkInterface in accessory.GetNetworkInterfaces(deviceGraph))
                    {
                        // The ports are taken as a list before the loop, so the set being walked
                        // is fixed before any connector is added.
                        foreach (Port port in NetworkHelper.GetPorts(deviceGraph, networkInterface).ToList())
                        {
                            // Only ports without a connector get one; existing connectors are kept
                            // as they are.
                            if (null == port.Connector)
                            {
                                var newConnector = NetworkHelper.AddConnector(solutionGraph, port, "Plug");
                                var edge = SolutionFactory.CreatePhysicalConnection(newConnector, newConnector as Identifiable);
                                solutionGraph.AddEdge(edge);
                                changed = true;
                            }
                        }
                    }
                }

            }

            if (changed)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }

        FactLocator.Insert(new RulePassedFact<AddPlugForDirectConnectionAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d =>
        {
            return "ET200_SP" == d.DeviceTypeId;
        });
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }
}
