/*
 * Supplies the Simocode rule-engine hooks: one investigator and one rule, with no enforcers,
 * catalog filter investigators or rectifiers. Rules builds a WrapperFactory over the given
 * solution graph and wraps the device-level rule in RuleAdapter. RuleAdapter turns it into a
 * graph-level IRule by running it once per device the factory yields and streaming each result.
 * All these methods are iterators, so nothing runs until the caller enumerates.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Simocode.Rules.Investigators;
using Cyravex.Talnedor.Product.Simocode.Rules.Rules;

namespace Cyravex.Talnedor.Product.Simocode
{
    internal class RuleAdapter : IRule
    {
        private readonly WrapperFactory                _factory;
        private readonly IRule<ISimocodeDevice> _rule;

        public RuleAdapter(WrapperFactory factory, IRule<ISimocodeDevice> rule)
        {
            _factory    = factory;
            _rule = rule;
        }

        public IEnumerable<IResult> Execute()
        {
            // The device sequence is requested again each time Execute's result is enumerated, and
            // an empty sequence yields no results.
            foreach (var mcu in _factory.SimocodeMcpDevices())
            {
                foreach (var result in _rule.Execute(mcu))
                {
                    yield return result;
                }
            }
        }
    }

    public class RuleFactory : IRuleFactory
    {
        public IEnumerable<IEnforcer> Enforcers()
        {
            yield break;
        }

        public IEnumerable<IInvestigator> Investigators()
        {
            yield return new OnlyOneSealAllowedInvestigator();
            
        }

        public IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators()
        {
            yield break;
        }

        public IEnumerable<IRectifier> Rectifiers()
        {
            yield break;
        }

        public IEnumerable<IRule> Rules(ISolutionGraph graph)
        {
            var factory = new WrapperFactory(graph);
            yield return new RuleAdapter(factory, new OnlyOneSealAllowedRule());
        }
    }
}
