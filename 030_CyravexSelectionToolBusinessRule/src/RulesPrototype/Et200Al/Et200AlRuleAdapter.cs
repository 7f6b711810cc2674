/*
 * Adapts a per-device ET200AL rule to the parameterless rule interface: Execute runs the wrapped
 * rule on every ET200AL device the factory supplies and concatenates the results, lazily, so
 * nothing runs until they are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using IRule = Cyravex.Business.SelectionTool.RulePrototype.IRule<Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al.IEt200AlDevice>; 

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al;

class Et200AlRuleAdapter : Cyravex.Business.SelectionTool.RulePrototype.IRule
{
    private readonly IWrapperFactory _factory;
    private readonly IRule _rule;

    public Et200AlRuleAdapter(IWrapperFactory factory, IRule rule)
    {
        _factory = factory;
        _rule = rule;
    }

    public IEnumerable<IResult> Execute()
    {
        return _factory.Et200Als().SelectMany(et200AlDevice => _rule.Execute(et200AlDevice));
    }
}
