/*
 * Adapts a rule written for INetwork to the untyped IRule interface. Execute asks the injected
 * WrapperFactory for the networks and runs the wrapped rule on each one.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype
{
    internal class NetworkRuleAdapter: IRule
    {
        private readonly WrapperFactory _factory;
        private readonly Cyravex.Business.SelectionTool.RulePrototype.IRule<INetwork> _rule;
    
        public NetworkRuleAdapter(WrapperFactory factory, Cyravex.Business.SelectionTool.RulePrototype.IRule<INetwork> rule)
        {
            _factory = factory;
            _rule = rule;
        }
        
        public IEnumerable<IResult> Execute()
        {
            // Results from all networks are flattened into one sequence. Because SelectMany is
            // deferred, the wrapped rule only runs while the caller enumerates that sequence.
            return _factory.Networks().SelectMany(x => _rule.Execute(x));
        }
    }
}
