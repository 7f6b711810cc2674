/*
 * Runs one device-level rule over every SP HA device from the wrapper factory and flattens all
 * their results into one sequence.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal class Et200SpHaRuleAdapter : IRule
{
    private readonly IRule<IEt200SpHaDevice> _rule;
    private readonly IWrapperFactory _factory;

    public Et200SpHaRuleAdapter(IWrapperFactory factory, IRule<IEt200SpHaDevice> rule)
    {
        _factory = factory;
        _rule = rule;
    }

    public IEnumerable<IResult> Execute()
    {
        // SelectMany is deferred, so each enumeration queries the factory again and runs the rule
        // again.
        return _factory.Et200SpHas().SelectMany(et200SpHaDevice => _rule.Execute(et200SpHaDevice));
    }
}
