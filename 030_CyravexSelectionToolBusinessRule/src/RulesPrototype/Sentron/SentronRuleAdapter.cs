/*
 * Lets a per-device Sentron rule run as a plain IRule: Execute applies the rule to every Sentron
 * device from the factory and flattens the results, all deferred until they are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;

internal class SentronRuleAdapter : IRule
{
	private readonly IWrapperFactory _factory;
	private readonly IRule<ISentronDevice> _rule;

	public SentronRuleAdapter(IWrapperFactory factory, IRule<ISentronDevice> rule)
	{
		_factory = factory;
		_rule = rule;
	}

	public IEnumerable<IResult> Execute()
	{
		return _factory.SentronDevices().SelectMany(sentronDevice => _rule.Execute(sentronDevice));
	}
}
