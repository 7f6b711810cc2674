/*
 * Adds to the given solution each network that the helper derives from the project's subnets,
 * passing the import graph along with every add. AutomationMlImport runs this before any device is
 * converted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Networks;

internal class NetworkImportConverter
{
    private readonly ISolutionGraph _localSolutionGraph;

    public NetworkImportConverter(ISolutionGraph localSolutionGraph)
    {
        _localSolutionGraph = localSolutionGraph;
    }

    public void BuildNetworks(IAutomationProject automationProject, Solution solution)
    {
        foreach (Cyravex.Business.SelectionTool.Model.Network.Network network in AutomationMlStructureHelper.GetNetworks(AutomationMlStructureHelper.GetSubnets(automationProject)))
        {
            solution.Add(network, _localSolutionGraph);
        }
    }
}
