/*
 * Applies a rule for one IS7LogoDevice to every such device from the wrapper factory and
 * concatenates their results. Evaluation waits until the returned sequence is enumerated.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo
{
    internal class S7LogoRuleAdapter(IWrapperFactory wrapperFactory, IRule<IS7LogoDevice> rule) : IRule
    {
        private readonly IWrapperFactory _wrapperFactory = wrapperFactory;
        private readonly IRule<IS7LogoDevice> _rule = rule;

        public IEnumerable<IResult> Execute()
        {
            return _wrapperFactory.S7LogoDevices()
                .SelectMany(s7LogoDevice => _rule.Execute(s7LogoDevice));
        }
    }
}
