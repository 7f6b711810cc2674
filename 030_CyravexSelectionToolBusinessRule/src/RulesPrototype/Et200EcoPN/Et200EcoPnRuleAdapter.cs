/*
 * Runs one Et200EcoPn device rule over every Et200EcoPn device of the factory passed to Execute
 * and flattens the results. Unlike the ET200BL adapter, it receives the factory on each call
 * instead of holding it.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using System.Collections.Generic;
using System.Linq;


namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200EcoPN
{
    internal class Et200EcoPnRuleAdapter :IRule<IWrapperFactory> 
    {
        private readonly IRule<IEt200EcoPnDevice> _rule;

        public Et200EcoPnRuleAdapter(IRule<IEt200EcoPnDevice> rule)
        {
            _rule = rule;
        }

        public IEnumerable<IResult> Execute(IWrapperFactory factory)
        {
            return factory.Et200EcoPns().SelectMany(et200EcoPnDevice => _rule.Execute(et200EcoPnDevice));
        }
    }
}
