/*
 * Adapts a rule written for IDc24VoltCircuit to the untyped IRule interface. Execute asks the
 * injected WrapperFactory for the 24 V circuits and runs the wrapped rule on each one.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype
{
    internal class Dc24VoltCircuitRuleAdapter: IRule
    {
        private readonly WrapperFactory _factory;
        private readonly Cyravex.Business.SelectionTool.RulePrototype.IRule<IDc24VoltCircuit> _rule;
    
        public Dc24VoltCircuitRuleAdapter(WrapperFactory factory, Cyravex.Business.SelectionTool.RulePrototype.IRule<IDc24VoltCircuit> rule)
        {
            _factory = factory;
            _rule = rule;
        }
        
        public IEnumerable<IResult> Execute()
        {
            // The circuits are fetched when Execute is called. The wrapped rule runs only as the
            // caller enumerates the result, and the results of all circuits come out as one flat
            // sequence.
            return _factory.Dc24VoltCircuits().SelectMany(x => _rule.Execute(x));
        }
    }
}
