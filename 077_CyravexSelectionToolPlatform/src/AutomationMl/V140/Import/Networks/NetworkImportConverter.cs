/*
 * Reads the subnets of an automation project, turns them into networks through the structure
 * helper and adds each network to the given solution together with the graph held since
 * construction.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Networks;

internal class NetworkImportConverter
{
    private readonly ISolutionGraph _localSolutionGraph;

    public NetworkImportConverter(ISolutionGraph localSolutionGraph)
    {
        _localSolutionGraph = localSolutionGraph;
    }

    public void BuildNetworks(IAutomationProject automationProject, Cyravex.Business.SelectionTool.Model.Solution solution)
    {
        var subnets = AutomationMlStructureHelper.GetSubnets(automationProject);
        var networks = AutomationMlStructureHelper.GetNetworks(subnets);
        foreach (var network in networks)
        {
            // Each call receives the same graph that GetImportGraph later fills with devices.
            solution.Add(network, _localSolutionGraph);
        }
    }
}
