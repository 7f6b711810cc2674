/*
 * Lets a rule written for a single rack-based Scalance device run as a parameterless IRule:
 * Execute applies the wrapped rule to each device from the factory's ScalancesWithRack and
 * flattens all results into one deferred sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance;

internal class ScalanceWithRackRuleAdapter : IRule
{
    private readonly WrapperFactory _factory;
    private readonly IRule<IScalanceWithRackDevice> _rule;
        
    public ScalanceWithRackRuleAdapter(WrapperFactory factory, IRule<IScalanceWithRackDevice> rule)
    {
        _factory = factory;
        _rule = rule;
    }

    public IEnumerable<IResult> Execute()
    {
        return _factory.ScalancesWithRack().SelectMany(x => _rule.Execute(x));
    }
}
