using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Base.Rules
{
    /// <summary>
    /// A base class that implements the basic logic of creating a rules group based on a <see cref="NormalizedFunc{T}"/>.
    /// </summary>
    public abstract class BaseRulesProvider : IRulesProvider
    {
        public abstract IEnumerable<IRulesGroup> GetRulesGroups();

        /// <summary>
        /// Builds a group from the given rules; when the new-rules mode is on, rules replaced by an
        /// enforcer's OldRuleId are left out.
        /// </summary>
        protected RulesGroup CreateRulesGroup<T>(Func<T, bool> idPredicate, IEnumerable<Cyravex.Rule.IRule> rules, string groupName = null)
        {
            var rulesManager = ServiceLocator.Current.GetInstance<IRulesManager>();
            // Lazy query, evaluated again for each rule checked in the filter below.
            var oldRuleIds = rulesManager.Enforcers().Select(x => x.OldRuleId);

            var rulesToUse =
                FeatureFlags.Service.GetMode(RulePrototypeFeature.Instance) ==
                RulePrototypeFeature.UseNewRulesMode
                    // if new rules should be used, exclude all old ones
                    ? rules.Where(x => !oldRuleIds.Contains(x.Name)).ToList()
                    // otherwise, use all rules
                    : rules.ToList();

            var rulesPredicate = new NormalizedFunc<T>(idPredicate);
            // try to create rules group name from rule's namespace
            if (string.IsNullOrEmpty(groupName))
            {
                var firstRule = rulesToUse.FirstOrDefault();
                if (firstRule != null)
                {
                    groupName = RuleHelper.NormalizeRuleNamespace(firstRule.GetType().Namespace);
                }
            }

            return new RulesGroup(groupName, rulesPredicate, rulesToUse);
        }
    }
}
