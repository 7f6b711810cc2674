/*
 * Brings the 24 V DC interfaces on modules in line with what the rules reported. Execute splits
 * the result list into has-results and needs-results. It then enables each needed interface that
 * no has-result matches, and disables each existing interface that no needs-result matches. Two
 * results match only when their AssociatedObject, Module and InterfaceType are all equal.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Enforcers
{
    internal class Dc24VInterfaceEnforcer : IEnforcer
    {
        public string OldRuleId => null;

        public PriorityGroup PriorityGroup => PriorityGroups.NetworkInterface;

        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            // ToList takes each result set once, so the repeated Any scans below run over fixed
            // lists instead of enumerating the result list again for every element.
            var hasResults = results.Of<HasDc24VInterfaceResult>().ToList();
            var needsResults = results.Of<NeedsDc24VInterfaceResult>().ToList();

            EnableAdditionalInterfaces(needsResults, hasResults);
            DisableSurplusInterfaces(needsResults, hasResults);
        }

        private void DisableSurplusInterfaces(ICollection<NeedsDc24VInterfaceResult> needsResults, ICollection<HasDc24VInterfaceResult> hasResults)
        {
            foreach (HasDc24VInterfaceResult hasResult in hasResults)
            {
                // Example: a has-result for device A, its switch and type X, with no needs-result
                // carrying those same three values, disables X on that switch; each duplicate
                // has-result calls Disable again.
                if (!needsResults.Any(r => Matches(hasResult, r)))
                {
                    hasResult.Module.Dc24VoltInterfaces.Disable(hasResult.InterfaceType);
                }
            }
        }

        private void EnableAdditionalInterfaces(ICollection<NeedsDc24VInterfaceResult> needsResults, ICollection<HasDc24VInterfaceResult> hasResults)
        {
            foreach (NeedsDc24VInterfaceResult needsResult in needsResults)
            {
                if (!hasResults.Any(r => Matches(r, needsResult)))
                {
                    needsResult.Module.Dc24VoltInterfaces.Enable(needsResult.InterfaceType);
                }
            }
        }

        private bool Matches(HasDc24VInterfaceResult hasResult, NeedsDc24VInterfaceResult needsResult)
        {
            return hasResult.AssociatedObject.Equals(needsResult.AssociatedObject) && hasResult.Module.Equals(needsResult.Module) && hasResult.InterfaceType == needsResult.InterfaceType;
        }
    }
}
