/*
 * Automatically removes each IoLink network in the solution graph that has no slave network
 * interfaces. When lets Then run only if at least one IoLink network exists. Both methods throw
 * NullReferenceException if no global solution graph is registered.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    //GF-AMA-010
    public class RemoveEmptyIoLinkNetworkAutoRule : BaseDeviceAutoRule
    {

        public override void Then()
        {
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                throw new NullReferenceException(nameof(solutionGraph));
            }
            // The networks are copied into a list first, so removing them from the graph does not
            // alter the sequence being looped over.
            var iolinkNetworks = NetworkHelper.GetNetworks(solutionGraph,"IoLink").ToList();
            foreach (var iolinkNetwork in iolinkNetworks)
            {
                if (!NetworkHelper.GetSlaveNetworkInterfaces(solutionGraph, iolinkNetwork).Any())
                {
                    solutionGraph.Remove(iolinkNetwork);
                }
            }

            // Marked as done after the removals, whether or not any network was removed.
            MarkAsDone<RemoveEmptyIoLinkNetworkAutoRule>();
        }

        public override bool When()
        {
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                throw new NullReferenceException(nameof(solutionGraph));
            }
            return NetworkHelper.GetNetworks(solutionGraph,"IoLink").Any();
        }
    }
}
