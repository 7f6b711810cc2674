/*
 * Makes sure every article of an identification device carries an Ethernet, Profinet or IO-Link
 * network interface. For each article with none of these, it copies the matching interfaces and
 * their ports from the product catalogue into the solution graph. The device subgraph is replaced
 * only if at least one interface was added. A passed fact is inserted for every processed device,
 * and AllAutoRulesCompletedRule checks for that fact.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto
{
    /// <summary>
    /// Set network interfaces for IO_Link devices
    /// </summary>
    public class SetNetworkInterfaceAutoRule : BaseDeviceAutoRule
    {
        public SetNetworkInterfaceAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var hasAddedNetworkInterface = false;
            Device device = GetDevice(deviceGraph);
            foreach (Article article in deviceGraph.GetArticles(device))
            {
                // Articles that already have any interface of the three types are skipped whole,
                // so running the rule again adds no duplicates.
                if (!article.GetNetworkInterfaces(deviceGraph).Any(nI => nI.NetworkType == "Ethernet" ||
                                                                         nI.NetworkType == "Profinet" ||
                                                                         nI.NetworkType == "IoLink"))
                {
                    // Catalogue data is looked up by the article's Mlfb, and each interface comes
                    // paired with its ports, so the ports can be added together with their
                    // interface.
                    List<KeyValuePair<NetworkInterface, IEnumerable<Port>>> interfaces =
                        ProductService.GetNetworkInterfacesWithNetworkPorts(article.Mlfb).Where(nI => nI.Key.NetworkType == "Ethernet" ||
                                                                          nI.Key.NetworkType == "Profinet" || nI.Key.NetworkType == "IoLink").ToList();

                    if (interfaces.Any())
                    {
                        foreach (KeyValuePair<NetworkInterface, IEnumerable<Port>> networkInterface in interfaces)
                        {
                            // The interface is attached to the article before its ports are added,
                            // so each port has a parent interface already in the graph.
                            article.Add(networkInterface.Key, SolutionGraph);
                            NetworkHelper.AddPorts(SolutionGraph, networkInterface.Key, networkInterface.Value);
                            hasAddedNetworkInterface = true;
                        }
                    }
                }
            }

            // If every article already had an interface, or the catalogue offered none, the
            // subgraph is left alone.
            if (hasAddedNetworkInterface)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device,
                    this, SolutionGraph, FactLocator);
            }

            // Inserted from OnDeviceSelected, so the fact exists only once at least one matching
            // device has been processed, even if nothing was added.
            FactLocator.Insert(new RulePassedFact<SetNetworkInterfaceAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d =>
            {
                // Every identification system type except the plant configuration and transponder
                // types is processed.
                return DeviceTypes.IdentificationSystems.All.Except(
                    new List<string> { "IdentPlantConfiguration", "IdentTransponder" }).Contains(d.DeviceTypeId);
            });
        }
    }
}
