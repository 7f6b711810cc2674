/*
 * Reports mapping groups that lack a mapping source or a mapping target. When1 keeps only the
 * first group fact and asks the graph for both ends of each group that is a mapping. It stores
 * each group missing either end in WhenResults, and Then1 raises a violation naming that group.
 */
using System;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Structure;

public class MappingGroupIsIncompleteRule : BaseBusinessRule
{
    public override void Then1()
    {
        foreach (var whenResult in WhenResults)
        {
            var group = whenResult.Object as Group;
            if (group != null)
            {
                var violation = new RuleConstraintViolation(group, this);
                violation.InvolvedObjects = [group.Name];
                ConstraintViolations.Add(violation);
            }
        }
    }

    public override bool When1()
    {
        var createGroupFacts =
            FactLocator.Resolve<ObjectsFact<Group>>(this).ToList();

        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
        var createGroupFact = createGroupFacts.FirstOrDefault();
        if (createGroupFact is null)
        {
            return false;
        }

        // Only groups marked as mappings are checked; other groups in the fact are passed over.
        foreach (var group in createGroupFact.Objects.ToList())
        {
            if (group.IsMapping)
            {
                var mapSourceGroup = productDefinitionGraph.GetMappingSourceOrTargetForGroup(group, MappingAssociationModes.MappingSource);
                var mapTargetGroup = productDefinitionGraph.GetMappingSourceOrTargetForGroup(group, MappingAssociationModes.MappingTarget);
                // Either end missing is enough; a mapping group with a source but no target is
                // still recorded.
                if (mapSourceGroup == null || mapTargetGroup == null)
                {
                    WhenResults.Add(new RuleConstraint(group, this));
                }
            }
        }

        return WhenResults.Any();
    }
}
