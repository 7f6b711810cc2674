/*
 * Adds the networks of an AutomationML project to a solution: the project's subnets are read, the
 * structure helper turns them into network objects, and each one is added to the given solution
 * together with the graph passed at construction.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Networks;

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
