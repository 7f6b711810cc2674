/*
 * Adapts an IO-Link rule to the parameterless IRule form. It runs the rule on every IO-Link device
 * from the factory and flattens all their results into one sequence.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink;

internal class IoLinkRuleAdapter(IWrapperFactory factory, IRule<IIoLinkDevice> rule) : IRule
{
    private readonly IRule<IIoLinkDevice> _rule = rule;
    private readonly IWrapperFactory _factory = factory;

    public IEnumerable<IResult> Execute()
    {
        return _factory.IoLinks().SelectMany(ioLinkDevice => _rule.Execute(ioLinkDevice));
    }
}
