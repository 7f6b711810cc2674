/*
 * Runs a rule for a single XM400 device over each device from the factory's ScalanceXm400s and
 * flattens the results into one deferred sequence; no devices yields no results.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400;

internal class ScalanceXm400RulesAdapter : IRule
{
    private readonly IWrapperFactory _factory;
    private readonly IRule<IScalanceXm400Device> _rule;

    public ScalanceXm400RulesAdapter(IWrapperFactory factory, IRule<IScalanceXm400Device> rule)
    {
        _factory = factory;
        _rule = rule;
    }

    public IEnumerable<IResult> Execute()
    {
        return _factory.ScalanceXm400s().SelectMany(device => _rule.Execute(device));
    }
}
