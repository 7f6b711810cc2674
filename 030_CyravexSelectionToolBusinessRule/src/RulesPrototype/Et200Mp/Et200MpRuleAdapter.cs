/*
 * Adapts a rule written for one Et200Mp device into a rule that takes no input, running it over
 * every Et200Mp the factory supplies. Execute flattens each device's results into one lazy
 * sequence, so nothing runs until that sequence is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp
{
    internal class Et200MpRuleAdapter : IRule
    {
        private readonly IWrapperFactory _factory;
        private readonly IRule<IEt200MpDevice> _rule;

        public Et200MpRuleAdapter(IWrapperFactory factory, IRule<IEt200MpDevice> rule)
        {
            _factory = factory;
            _rule = rule;
        }

        public IEnumerable<IResult> Execute()
        {
            return _factory.Et200Mps().SelectMany(et200MpDevice => _rule.Execute(et200MpDevice));
        }
    }
}
