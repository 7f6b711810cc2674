/*
 * Adapts a rule written for one Et200Pro device into a rule that takes no input, running it over
 * every Et200Pro the factory supplies. The per-device results are flattened lazily into one
 * sequence, so nothing runs until that sequence is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro
{
    internal class Et200ProRuleAdapter : IRule
    {
        private readonly IWrapperFactory _factory;
        private readonly IRule<IEt200ProDevice> _rule;

        public Et200ProRuleAdapter(IWrapperFactory factory, IRule<IEt200ProDevice> rule)
        {
            _factory = factory;
            _rule = rule;
        }

        public IEnumerable<IResult> Execute()
        {
            return _factory.Et200Pros().SelectMany(et200ProDevice => _rule.Execute(et200ProDevice));
        }
    }
}
