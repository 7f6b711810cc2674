/*
 * Adapts a rule that checks one device to the parameterless IRule. Execute asks the factory for
 * the devices, runs the rule on each one and joins all their results into a single sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules
{
    internal class ArticleSelectorRuleAdapter : IRule
    {
        private readonly Func<IEnumerable<IArticleSelectorDevice>> _factory;
        private readonly IRule<IArticleSelectorDevice> _rule;

        public ArticleSelectorRuleAdapter(Func<IEnumerable<IArticleSelectorDevice>> factory, IRule<IArticleSelectorDevice> rule)
        {
            _factory = factory;
            _rule = rule;
        }

        public IEnumerable<IResult> Execute()
        {
            // The factory is invoked as soon as Execute is called. The rule itself runs lazily,
            // per device, while the results are enumerated. No devices gives no results.
            return _factory.Invoke().SelectMany(d => _rule.Execute(d));
        }
    }
}
