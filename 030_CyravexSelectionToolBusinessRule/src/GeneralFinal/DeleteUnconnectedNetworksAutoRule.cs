/*
 * An auto rule that always fires. Then asks UnconnectedNetworkSearcher for whatever it finds in
 * the solution graph, passes that result straight to Remove, and marks the rule done.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(97)]
[AutoRule]
public class DeleteUnconnectedNetworksAutoRule : BaseRule
{
    public override void Then()
    {
        var unconnectedNetwork = new UnconnectedNetworkSearcher().FindInGraph(SolutionGraph);
        SolutionGraph.Remove(unconnectedNetwork);

        MarkAsDone<DeleteUnconnectedNetworksAutoRule>();
    }

    public override bool When()
    {
        return true;
    }
}
