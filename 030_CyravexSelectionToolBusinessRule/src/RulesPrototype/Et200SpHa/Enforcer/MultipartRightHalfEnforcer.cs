/*
 * Sets the RightHalfModule property to true on the module carried by each
 * MultipartRightHalfResult, in the Module priority group. Results of other types are ignored, and
 * the graph is not used.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Results.Specific;

internal sealed class MultipartRightHalfEnforcer : IEnforcer
{
    public string OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.Module;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        foreach (var rightHalfResult in results.Of<MultipartRightHalfResult>())
        {
            rightHalfResult.RightHalfModule.SetProperty("RightHalfModule", true);
        }
    }
}
