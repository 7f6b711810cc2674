/*
 * Checks groups flagged as product types in an Ipc product family, and reports each one whose base
 * MLFB cannot be reached. When1 keeps only the first group fact and returns false if there is none
 * or no product type is selected. It stores each matching group in WhenResults. Then1 works out
 * each stored group's base MLFB and raises a violation when the list-value selection for that MLFB
 * fails.
 */
using System;
using System.Linq;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.ProductTypes;

public class IpcBaseMlfbIsUnreachableRule : BaseRule
{
    public override void Then1()
    {
        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
        var productDefinitionGraphService = FactLocator.ResolveGlobal<IProductDefinitionGraphService>();
        // OfType keeps only the Group objects that When1 stored.
        var groups = WhenResults.Select(whenResult => whenResult.Object).OfType<Group>();
        foreach (var group in groups)
        {
            var baseMlfb = IpcHelper.GetBaseMlfb(productDefinitionGraph, group);
            // Only the boolean result counts; the selected values from the out parameter are
            // discarded.
            if (!IpcQueries.SelectListValuesForMlfbConfiguration(productDefinitionGraphService, productDefinitionGraph, group,
                    baseMlfb, out _, true))
            {
                var violation = new RuleConstraintViolation(group, this);
                // The message carries the base MLFB that failed and the group's text.
                violation.InvolvedObjects = [baseMlfb, group.Text];
                ConstraintViolations.Add(violation);
            }
        }
    }

    public override bool When1()
    {
        var groupChangeProductTypeFacts = FactLocator.Resolve<ObjectsFact<Group>>(this).ToList();
        // Only the first fact is examined; groups carried by any further facts are ignored.
        var groupChangeProductTypeFact = groupChangeProductTypeFacts.FirstOrDefault();

        if (groupChangeProductTypeFact is null)
        {
            return false;
        }

        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        if (productDefinitionGraph.GetSelectedProductType() == null)
        {
            return false;
        }

        foreach (var group in groupChangeProductTypeFact.Objects)
        {
            // The family does not depend on the group, so outside the Ipc family no group is
            // recorded at all.
            var isIpc = productDefinitionGraph.GetProductDefinition().ProductFamily == ProductFamilies.Ipc;
            if (group.ProductType && isIpc)
            {
                WhenResults.Add(new RuleConstraint(group, this));
            }
        }

        return WhenResults.Any();
    }
}
