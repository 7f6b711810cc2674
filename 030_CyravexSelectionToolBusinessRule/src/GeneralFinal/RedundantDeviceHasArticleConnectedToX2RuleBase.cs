/*
 * Base for warnings on redundant devices that reach a forbidden article through a CPU's X2
 * interface. Subclasses choose which rack articles start the search, which connected articles
 * violate the rule, and how to mark themselves done. For each device, the network is explored from
 * every relevant article, and the device's own interfaces are limited to X2. Any hit yields one
 * violation naming the devices that hold the offending articles; otherwise the device gets a
 * conformity.
 */
using Cyravex.Business.Model;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public abstract class RedundantDeviceHasArticleConnectedToX2RuleBase : MrpRingRequiringRuleBase, IAcknowledgeableRule
    {
        protected abstract bool IsRelevantArticleInRedundantDevice(IArticle article);

        protected abstract bool ViolatesRuleWhenConnected(IArticle article);

        protected abstract void MarkRuleAsDone();

        protected RedundantDeviceHasArticleConnectedToX2RuleBase()
        {
            RuleType = "Warning";
        }

        public override void Then()
        {
            // The subclass's done marker is set before the base class runs.
            MarkRuleAsDone();

            base.Then();

            foreach (var redundantCpuDevice in RedundantDevices)
            {
                var relevantArticles = redundantCpuDevice.GetArticlesAllPluggedInRacks<Article>(SolutionGraph).Where(IsRelevantArticleInRedundantDevice).ToList();

                // A device with no relevant article counts as conforming without any network walk.
                if (!relevantArticles.Any())
                {
                    Conformities.Add(new RuleConformity { Object = redundantCpuDevice, Rule = this });
                    continue;
                }

                var relevantConnectedArticles = RuleViolatingArticles(redundantCpuDevice, relevantArticles).ToList();

                if (relevantConnectedArticles.Any())
                {
                    // Distinct names each device once. Two offending articles in device A and one
                    // in B give "A\nB".
                    var relevantDevices = relevantConnectedArticles.Select(a => a.GetDevice(SolutionGraph)).Distinct();
                    var deviceNames = string.Join("\n", relevantDevices.Select(d => d.Name));

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = redundantCpuDevice,
                        Rule = this,
                        InvolvedObjects = [redundantCpuDevice, deviceNames]
                    });
                    continue;
                }

                Conformities.Add(new RuleConformity { Object = redundantCpuDevice, Rule = this });
            }
        }

        private System.Collections.Generic.IEnumerable<Article> RuleViolatingArticles(Device redundantCpuDevice, System.Collections.Generic.IEnumerable<Article> relevantArticles)
        {
            // This sets the shared explorer filter for this device. The query below is lazy, but
            // the caller calls ToList at once, so it runs while this device's filter is still in
            // place.
            NetworkExplorer.NetworkInterfaceFilter = FilterNotX2InterfacesOfCpu(redundantCpuDevice, SolutionGraph);
            var connectedArticles = relevantArticles
                .SelectMany(a => NetworkExplorer.AllSubsequentConnectedArticles(SolutionGraph, a))
                .Where(ViolatesRuleWhenConnected);
            return connectedArticles;
        }

        private Func<NetworkInterface, bool> FilterNotX2InterfacesOfCpu(
            Device redundantCpusDevice, ISolutionGraph solutionGraph)
        {
            // Only this device's own interfaces are restricted. Interfaces of any other device
            // pass the filter.
            var allInterfacesOfCpus = redundantCpusDevice.GetNetworkInterfaces(solutionGraph).ToHashSet();
            var allowedInterfaces = allInterfacesOfCpus.Where(IsX2Interface).ToHashSet();
            // For example, if the CPU device has X1 and X2, X1 is blocked, X2 is allowed, and a
            // switch port elsewhere is allowed.
            return networkInterface => allInterfacesOfCpus.Contains(networkInterface)
                ? allowedInterfaces.Contains(networkInterface)
                : true;
        }

        /// <summary>
        /// The interface name must match "X2" exactly.
        /// </summary>
        private bool IsX2Interface(NetworkInterface ni) => ni.Name == "X2";
    }
}
