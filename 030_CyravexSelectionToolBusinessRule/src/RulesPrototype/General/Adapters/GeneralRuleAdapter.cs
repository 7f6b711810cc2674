/*
 * Runs a rule written against the general device wrapper on each general device the factory
 * returns and concatenates the results into one sequence, so it can run as a plain IRule; nothing
 * executes until the results are enumerated.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Adapters;

internal class GeneralRuleAdapter : IRule
{
    private readonly IWrapperFactory _factory;
    private readonly IRule<GeneralDevice.IGeneralDevice> _rule;

    public GeneralRuleAdapter(IWrapperFactory factory, IRule<GeneralDevice.IGeneralDevice> rule)
    {
        _factory = factory;
        _rule = rule;
    }

    public IEnumerable<IResult> Execute()
    {
        return _factory.GeneralDevices()
            .SelectMany(generalDevice =>  _rule.Execute(generalDevice));
    }
}
