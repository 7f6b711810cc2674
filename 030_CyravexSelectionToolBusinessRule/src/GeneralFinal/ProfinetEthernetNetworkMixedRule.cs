/*
 * Raises an error for each reader article of the "ReaderRf680" or "ReaderRf685" group on a device
 * typed "RfidSystems" or "CodeReadingSystems" when the reader has an Ethernet interface and a
 * Profinet interface that both sit on a network. The violation names the device, not the reader. A
 * device with two such readers is therefore added twice. When() applies the same device-type test
 * as a cheap gate before Then() walks the articles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class ProfinetEthernetNetworkMixedRule : Base.BaseRule
    {
        public ProfinetEthernetNetworkMixedRule() : base()
        {
            RuleType = "Error";
        }

        public override void Then()
        {
            foreach (var device in SolutionGraph.GetIdentifiables<Device>().Where(d => "RfidSystems" == d.DeviceTypeId || "CodeReadingSystems" == d.DeviceTypeId))
            {
                foreach (var termArticle in SolutionGraph.GetArticles(device).Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ReaderRf680") || ProductService.IsMemberOfArticleGroup(article.Mlfb, "ReaderRf685")))
                {
                    // The list is built once so that both the Ethernet and Profinet filters run
                    // over the same interfaces.
                    List<NetworkInterface> networkInterfaces = termArticle.GetNetworkInterfaces(SolutionGraph).ToList();
                    IEnumerable<NetworkInterface> ethernetInterfaces = networkInterfaces.Where(nI => nI.NetworkType == "Ethernet");
                    IEnumerable<NetworkInterface> profinetInterfaces = networkInterfaces.Where(nI => nI.NetworkType == "Profinet");

                    // Interfaces with no network from NetworkHelper.GetNetwork are dropped, so
                    // only attached interfaces count. For example, a reader with its Ethernet port
                    // on a network and its Profinet port unattached passes.
                    bool containsEthernetNet = ethernetInterfaces.Select(nI => NetworkHelper.GetNetwork(SolutionGraph, nI)).Where(net => net != null).Any();
                    bool conntainsProfinetNet = profinetInterfaces.Select(nI => NetworkHelper.GetNetwork(SolutionGraph, nI)).Where(net => net != null).Any();

                    // Both kinds of network must be present together; either one alone is not a
                    // violation.
                    if (containsEthernetNet)
                    {
                        if (conntainsProfinetNet)
                        {
                            ConstraintViolations.Add(new RuleConstraintViolation()
                            {
                                Object = device,
                                Rule = this
                            });
                        }
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // This test must stay in step with the device filter in Then(), or the rule may be
            // skipped for devices it should check.
            if (SolutionGraph.GetIdentifiables<Device>().Any(d => "RfidSystems" == d.DeviceTypeId || "CodeReadingSystems" == d.DeviceTypeId))
            {
                return true;
            }
            return false;
        }
    }
}
