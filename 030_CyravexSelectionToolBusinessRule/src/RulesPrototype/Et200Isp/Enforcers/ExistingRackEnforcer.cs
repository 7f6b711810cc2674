/*
 * Adds a rack to each ET 200iSP device that NotExistsRackRule reported as rackless. It runs in the
 * Rack priority group. For every NotExistsRackResult, it finds the device's element in the
 * solution graph and passes it to Helper.CreateRack with a fixed article string and 0.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Enforcers;

internal class ExistingRackEnforcer : IEnforcer
{
    public string? OldRuleId => null;

    public PriorityGroup PriorityGroup => PriorityGroups.Rack;

    public void Execute(IReadOnlyResultList results, Model.ISolutionGraph graph)
    {
        foreach (var result in results.Of<NotExistsRackResult<IEt200IspDevice>>())
        {
            // The result holds the device wrapper, so its DeviceId is used to fetch the matching
            // Device element from the graph.
            var deviceElement = graph.GetIdentifiable<Model.Device>(result.Device.DeviceId);

            Helper.CreateRack(deviceElement, graph, "6ES7390-1AE80-0AA0", 0);
        }
    }
}
