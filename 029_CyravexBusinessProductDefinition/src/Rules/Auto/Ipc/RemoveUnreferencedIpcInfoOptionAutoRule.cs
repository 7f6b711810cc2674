/*
 * Removes information options of an Ipc product type that no composition edge leads to any more.
 * When1 walks the update facts for input elements, records in WhenResults the first information
 * option without incoming composition edges, and returns true. Then1 removes each recorded option
 * from the graph, inserts a RulePassedFact for this rule, logs the removal and retracts the
 * option's update fact.
 */
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule.Fact;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Rule;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.Ipc;

public class RemoveUnreferencedIpcInfoOptionAutoRule : BaseRule
{
    /// <inheritdoc />
    public override void Then1()
    {
        foreach (var whenResult in WhenResults)
        {
            var orphanedInfoOption = whenResult.Object as InformationOption;
            if (orphanedInfoOption == null)
            {
                continue;
            }

            FactLocator.ResolveGlobal<IProductDefinitionGraph>().RemoveNode(orphanedInfoOption);
            FactLocator.Insert(new RulePassedFact<RemoveUnreferencedIpcInfoOptionAutoRule>(), this);
            GLog.Info(this, $"Unreferenced information option removed '{orphanedInfoOption.Name}'");

            // Retracting the option's update fact takes it out of the facts When1 walks. If no
            // matching fact is found, nothing is retracted.
            var factToRetract = FactLocator
                .Resolve<ObjectUpdateFact<InputElement>>(this)
                .FirstOrDefault(fact => fact.Object == orphanedInfoOption);

            if (factToRetract != null)
            {
                FactLocator.Retract(factToRetract);
            }
        }
    }

    /// <inheritdoc />
    public override bool When1()
    {
        // The first orphaned option among the update facts is taken per evaluation; further
        // orphaned options are handled on later evaluations after its fact is retracted.
        foreach (var updateFact in FactLocator.Resolve<ObjectUpdateFact<InputElement>>(this))
        {
            if (updateFact.Object is not InformationOption informationOption)
            {
                continue;
            }

            var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

            // Returning here ends the whole evaluation, not just this fact. When the graph is not
            // at product-type level or not Ipc, no later option is examined.
            if (productDefinitionGraph.ProductLevel != ProductLevels.ProductType ||
                productDefinitionGraph.GetProductDefinition().ProductFamily != ProductFamilies.Ipc)
            {
                return false;
            }

            // Only incoming edges of composition type are asked for, so edges of other aggregation
            // types do not keep an option.
            var hasIncomingEdges = productDefinitionGraph.GetIncomingEdges(informationOption, AggregationType.Composition).Any();

            if (!hasIncomingEdges)
            {
                WhenResults.Add(new RuleConstraint(informationOption, this));
                return true;
            }
        }

        return false;
    }
}
