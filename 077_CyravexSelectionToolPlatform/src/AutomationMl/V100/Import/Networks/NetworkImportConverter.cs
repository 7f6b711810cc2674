/*
 * Adds each network derived from the AutomationML project's subnets to the solution node,
 * registering it with the solution graph given at construction.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Networks;

internal class NetworkImportConverter
{
    private readonly ISolutionGraph _localSolutionGraph;

    public NetworkImportConverter(ISolutionGraph localSolutionGraph)
    {
        _localSolutionGraph = localSolutionGraph;
    }

    /// <summary>
    /// Subnets are read first and turned into network objects by the helper, and each network is
    /// added through Solution.Add together with the shared graph.
    /// </summary>
    public void BuildNetworks(IAutomationProject automationProject, Solution solution)
    {
        var subnets = AutomationMlStructureHelper.GetSubnets(automationProject);
        var automationNetworks = AutomationMlStructureHelper.GetNetworks(subnets);
        foreach (var network in automationNetworks)
        {
            solution.Add(network, _localSolutionGraph);
        }
    }
}
