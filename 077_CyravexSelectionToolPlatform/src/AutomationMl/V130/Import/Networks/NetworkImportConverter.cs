/*
 * Turns the subnets of an AutomationML project into networks and adds each to the solution,
 * passing along the graph the converter was built with. AutomationMlImport runs this before any
 * device is imported.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Networks;

internal class NetworkImportConverter
{
    private readonly ISolutionGraph _localSolutionGraph;

    public NetworkImportConverter(ISolutionGraph localSolutionGraph)
    {
        _localSolutionGraph = localSolutionGraph;
    }

    public void BuildNetworks(IAutomationProject automationProject, Solution solution)
    {
        var subnets = AutomationMlStructureHelper.GetSubnets(automationProject);
        var networks = AutomationMlStructureHelper.GetNetworks(subnets);
        foreach (var network in networks)
        {
            solution.Add(network, _localSolutionGraph);
        }
    }
}
