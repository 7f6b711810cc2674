/*
 * Fits a plug onto each free network port of the ET200_PRO terminal module accessory
 * 6ES7194-4AC00-0AA0 and rebuilds the device when anything was added. When runs the base check
 * first and then filters devices on the ET200_PRO type id. OnDeviceSelected records each matched
 * graph as a RuleConstraint, and Then walks the graphs returned by GetWhenResultObjects. Only
 * ports without a connector are fitted. Then ends by inserting a pass fact for this rule.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    public class AddPlugForDirectConnectionAutoRule : BaseDeviceAutoRule
    {
        public AddPlugForDirectConnectionAutoRule()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (null == solutionGraph)
            {
                throw new System.NullReferenceException("solutionGraph");
            }

            //Füge an PRENET Tap-module mit IP20 Profinet Stecker einen Profinet Stecker hinzu
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var newDevice = false;
                var device = GetDevice(deviceGraph);

                if (null == device)
                {
                    throw new RuleException(this, "missing device");
                }

                // Accessories are collected across the whole device by the article groups
                // Terminalmodule and direct, then narrowed below to a single article number.
                var tapModules = SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device, new List<string> { "Terminalmodule", "direct" }, deviceGraph, ProductService, null, true).ToList();
                if (tapModules.Any())
                {
                    foreach (var tm in tapModules.Where(tm => tm.Mlfb == "6ES7194-4AC00-0AA0"))
                    {
                        foreach (var ni in tm.GetNetworkInterfaces(deviceGraph))
                        {
                            var ports = NetworkHelper.GetPorts(deviceGraph, ni).ToList();
                            foreach (var p in ports.Where(p => p.Connector == null))
                            {
                                var plug = NetworkHelper.AddConnector(solutionGraph, p, "Plug");
                                // The new plug is wrapped in a physical connection that has the
                                // plug itself at both ends. That edge is added to the global
                                // solution graph, not to deviceGraph.
                                var plugLink = SolutionFactory.CreatePhysicalConnection(plug, plug as Identifiable);

                                solutionGraph.AddEdge(plugLink);

                                newDevice = true;
                            }
                        }
                    }
                }

                // newDevice is set by any plug added for this device; without one, the device
                // subgraph is left unchanged.
                if (newDevice)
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

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }
    }
}
