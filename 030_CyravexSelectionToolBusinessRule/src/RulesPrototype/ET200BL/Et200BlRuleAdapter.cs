/*
 * Runs one ET200BL device rule over every ET200BL device the wrapper factory supplies and flattens
 * the per-device results into one sequence, so a device rule can be used where a plain rule is
 * expected.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL
{
    internal sealed class Et200BlRuleAdapter : IRule
    {
        private readonly IWrapperFactory _factory;
        private readonly IRule<IEt200BlDevice> _rule;

        public Et200BlRuleAdapter(IWrapperFactory factory, IRule<IEt200BlDevice> rule)
        {
            _factory = factory;
            _rule = rule;
        }

        public IEnumerable<IResult> Execute()
        {            
            return _factory.Et200Bls().SelectMany(et200BlDevice => _rule.Execute(et200BlDevice));
        }
    }
}
