/*
 * Removes from the model each module that a DanglingImResult names as ModuleToDelete. If there are
 * no such results, nothing changes. Runs in the Module priority group.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer;

using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Results.Specific;

internal class NoDanglingImsEnforcer : IEnforcer
{
    public string OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.Module;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        foreach (var danglingImResult in results.Of<DanglingImResult>())
        {
            danglingImResult.ModuleToDelete.Remove();
        }
    }
}
