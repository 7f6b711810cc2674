/*
 * Runs a rule written for Et200Sp devices on each device the wrapper factory returns and flattens
 * all their results into one sequence, so the rule can be registered as a plain IRule.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;

internal class Et200SpRuleAdapter : IRule
{
    private readonly IWrapperFactory _factory;
    private readonly IRule<IEt200SpDevice> _rule;

    public Et200SpRuleAdapter(IWrapperFactory factory, IRule<IEt200SpDevice> rule)
    {
        _factory = factory;
        _rule = rule;
    }

    /// <summary>
    /// SelectMany is deferred, so the factory and the rule run only when the results are
    /// enumerated, and again on each enumeration.
    /// </summary>
    public IEnumerable<IResult> Execute()
    {
        return _factory.Et200Sps()
            .SelectMany(et200SpDevice => _rule.Execute(et200SpDevice));
    }
}
