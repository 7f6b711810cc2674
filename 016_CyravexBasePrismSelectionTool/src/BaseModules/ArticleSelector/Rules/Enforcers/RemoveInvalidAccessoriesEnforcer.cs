/*
 * Enforcer that acts on InvalidAccessoryResult entries. It looks up the flagged accessories as
 * articles in the solution graph and removes them from it.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.Results;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.Enforcers
{
    internal class RemoveInvalidAccessoriesEnforcer : IEnforcer
    {
        public string OldRuleId => null;

        /// <summary>
        /// Places this enforcer in the Accessory priority group.
        /// </summary>
        public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            // Each result's accessory Id is mapped back to the graph's Article instance, because
            // Remove works on graph objects, not on the Accessory wrappers.
            var accessories = results.Of<InvalidAccessoryResult>().Select(result => graph.GetIdentifiable<Business.SelectionTool.Model.Article>(result.Accessory.Id));
            graph.Remove(accessories);
        }
    }
}
