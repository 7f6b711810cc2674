/*
 * Lets a rule written for a single SiplusRic device run as a parameterless IRule, executing it for
 * each wrapper the factory yields.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic
{
    internal class SiplusRicRuleAdapter : IRule
    {
        private readonly IWrapperFactory _factory;
        private readonly IRule<ISiplusRicDevice> _rule;

        public SiplusRicRuleAdapter(IWrapperFactory factory, IRule<ISiplusRicDevice> rule)
        {
            _factory = factory;
            _rule = rule;
        }

        public IEnumerable<IResult> Execute()
        {
            // Lazy: the rule runs only when the results are enumerated, and all devices' results
            // are flattened into one sequence.
            return _factory.SiplusRics().SelectMany(device => _rule.Execute(device));
        }
    }
}
