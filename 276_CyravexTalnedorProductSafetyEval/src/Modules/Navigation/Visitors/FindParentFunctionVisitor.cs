/*
 * Finds the function that holds a given group by checking every group of each visited function
 * with HasOrContainsGroupIdVisitor.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;

internal class FindParentFunctionVisitor : ModelBaseVisitor
{
    public FindParentFunctionVisitor(GroupBase group)
    {
        _group = group;
    }

    public Function Parent { get; private set; }

    public override void Visit(Function function)
    {
        var visitor = new HasOrContainsGroupIdVisitor(_group);
        foreach (var groupBase in function.AllGroups)
        {
            groupBase.Accept(visitor);
            if (visitor.SameGroupId)
            {
                // Stops at the first matching group in this function; Parent stays null when no
                // function matches.
                Parent = function;
                return;
            }
        }
    }

    private readonly GroupBase _group;
}
