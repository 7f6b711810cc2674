/*
 * Base for the rules here, giving them global facts from the fact locator: the product service,
 * the text provider and the solution graph. It also provides markers that record a rule type as
 * passed. Then throws a RuleException when no product service is registered.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseRule : Rule.Rule
{
    private ISolutionGraph? _solutionGraph;

    protected IProductService? ProductService => FactLocator.ResolveGlobal<IProductService>();

    /// <summary>
    /// The graph is resolved once and then cached. A missing global graph throws instead of
    /// returning null, so a caller gets either a non-null graph or an exception.
    /// </summary>
    protected ISolutionGraph? SolutionGraph
    {
        get
        {
            if (null != _solutionGraph) return _solutionGraph;

            _solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>() ?? throw new RuleException(this, "SolutionGraph not set as global fact.");

            return _solutionGraph;
        }
    }

    protected ITextProvider<string> TextProvider => FactLocator.ResolveGlobal<ITextProvider<string>>();

    protected bool IsDone<T>() where T : IRule
    {
        // Any rule's marker counts; while there is none, the engine fires this rule again once
        // one is inserted.
        return FactLocator.Resolve<IRulePassedFact<T>>(this).Any();
    }

    protected void MarkAsDone<T>() where T : IRule
    {
        FactLocator.Insert(new RulePassedFact<T>(), this);
    }

    public override void Then()
    {
        base.Then();
        if (null == ProductService) throw new RuleException(this, "product service not set as global");
    }
}
