/*
 * Turns a per-device ET 200iSP rule into a rule over the whole solution: Execute runs the wrapped
 * rule on each device the factory supplies.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp;

internal class Et200IspRuleAdapter : IRule
{
    private readonly IWrapperFactory _factory;
    private readonly IRule<IEt200IspDevice> _rule;

    public Et200IspRuleAdapter(IWrapperFactory factory, IRule<IEt200IspDevice> rule)
    {
        _factory = factory;
        _rule = rule;
    }

    public IEnumerable<IResult> Execute()
    {
        // SelectMany flattens each device's results into one lazy sequence.
        return _factory.Et200Isps().SelectMany(device => _rule.Execute(device));
    }
}
