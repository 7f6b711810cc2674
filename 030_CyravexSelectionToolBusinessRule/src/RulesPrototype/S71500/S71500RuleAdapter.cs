/*
 * Lifts a rule for one IS71500Device into a rule over all of them. Each device from the wrapper
 * factory runs through the rule, and the results are flattened lazily.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500
{
    internal class S71500RuleAdapter(IWrapperFactory factory, IRule<IS71500Device> rule) : IRule
    {
        private readonly IWrapperFactory _factory = factory;
        private readonly IRule<IS71500Device> _rule = rule;

        public IEnumerable<IResult> Execute()
        {
            return _factory.S71500s()
                .SelectMany(s71500Device => _rule.Execute(s71500Device));
        }
    }
}
