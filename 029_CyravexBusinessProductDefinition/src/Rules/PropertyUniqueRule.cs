/*
 * Blocks a change that would give an input element the same Name or DefaultMlfb as another element
 * in the same scope. When1 takes the first action fact that sets either property and skips option
 * values. GetObjectsToCheck chooses the comparison scope from the object's type.
 * CheckNamesAndMlfbsForUniqueness then records the first clash it finds as a tuple of the fact,
 * the property key and the new value. Then1 turns that tuple into a violation that names the
 * property, the value and the object's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;

namespace Cyravex.Business.ProductDefinition.Rules;

public class PropertyUniqueRule : BaseBusinessRule
{
    /// <summary>
    /// Candidates are skipped if they are the updated object itself or are defined somewhere other
    /// than where it is defined. For each candidate the name is compared before the MLFB. The scan
    /// stops at the first clash, so at most one constraint is added. For example, an article
    /// renamed to X with a new MLFB, next to a sibling already named X, records only the Name
    /// clash.
    /// </summary>
    private bool CheckNamesAndMlfbsForUniqueness(IEnumerable<InputElement> objectsToCheck, IObjectActionFact<InputElement> updateObjectFact)
    {
        var containsName = updateObjectFact.Properties.ContainsKey("Name");
        var containsMlfb = updateObjectFact.Properties.ContainsKey("DefaultMlfb");
        if (!containsName && !containsMlfb)
        {
            return false;
        }

        // A missing key leaves the value null, but each value is compared only when its key is
        // present.
        var newName = containsName ? updateObjectFact.Properties["Name"] : null;
        var newMlfb = containsMlfb ? updateObjectFact.Properties["DefaultMlfb"] : null;

        var definedIn = updateObjectFact.Object.DefinedIn;

        foreach (var objectToCheck in objectsToCheck)
        {
            if (!ReferenceEquals(objectToCheck, updateObjectFact.Object) && objectToCheck.DefinedIn == definedIn)
            {
                if (containsName && objectToCheck.Name.Equals(newName))
                {
                        var restValue = new Tuple<IObjectActionFact<InputElement>, string, object>(updateObjectFact, "Name", newName);

                        WhenResults.Add(new RuleConstraint(restValue, this));
                        return true;
                }
                // Only articles carry a DefaultMlfb, so other candidate types never clash on it.
                if (containsMlfb && objectToCheck is Article && ((Article) objectToCheck).DefaultMlfb.Equals(newMlfb))
                {
                    var restValue = new Tuple<IObjectActionFact<InputElement>, string, object>(updateObjectFact, "DefaultMlfb", newMlfb);

                    WhenResults.Add(new RuleConstraint(restValue, this));
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Options are compared within their group, and conditioned actions and their groups within the
    /// current graph level. Anything else is compared with all elements of the same runtime type
    /// defined at the graph's ProductLevel.
    /// </summary>
    private static IEnumerable<InputElement> GetObjectsToCheck(IObjectActionFact<InputElement> updateObjectFact, IProductDefinitionGraph productDefinitionGraph)
    {
        IEnumerable<InputElement> objectsToCheck;

        if (updateObjectFact.Object is Option)
        {
            objectsToCheck = GetObjectsToCheckForOption(productDefinitionGraph, updateObjectFact);
        }
        else if (updateObjectFact.Object is ConditionedAction)
        {
            objectsToCheck = GetObjectsToCheckForConditionedAction(productDefinitionGraph, updateObjectFact);
        }
        else if (updateObjectFact.Object is ConditionedActionGroup)
        {
            objectsToCheck = GetObjectsToCheckForConditionedActionGroup(productDefinitionGraph, updateObjectFact);
        }
        else
        {
            // Together with the DefinedIn check, a candidate from this branch must be defined at
            // ProductLevel and in the same place as the updated object.
            objectsToCheck = productDefinitionGraph.GetInputElements(updateObjectFact.Object.GetType())
                .Where(ie => ie.DefinedIn == productDefinitionGraph.ProductLevel);
        }

        return objectsToCheck;
    }

    /// <summary>
    /// The group comes from the graph, or from the context of a create fact that carries a
    /// ConditionedActionGroup context; the context takes priority. With no group, every conditioned
    /// action at the current level is compared.
    /// </summary>
    private static IEnumerable<InputElement> GetObjectsToCheckForConditionedAction(IProductDefinitionGraph productDefinitionGraph, IObjectActionFact<InputElement> updateObjectFact)
    {
        var cag = productDefinitionGraph.GetConditionedActionGroup(updateObjectFact.Object as ConditionedAction);
        if (updateObjectFact is ObjectCreateWithContextFact<InputElement, ConditionedActionGroup> createFact)
        {
            cag = createFact.Context;
        }

        return cag != null
            ? productDefinitionGraph.GetConditionedActions(cag, GraphSearchLevels.CurrentLevel).ToList()
            : productDefinitionGraph.GetConditionedActions(GraphSearchLevels.CurrentLevel).ToList();
    }

    private static IEnumerable<InputElement> GetObjectsToCheckForConditionedActionGroup(IProductDefinitionGraph productDefinitionGraph, IObjectActionFact<InputElement> updateObjectFact)
    {
        // Same selection as for conditioned actions: the graph lookup, replaced by a create fact's
        // context, and all groups at the current level when neither gives a group.
        var cag = productDefinitionGraph.GetConditionedActionGroup(updateObjectFact.Object as ConditionedActionGroup);
        if (updateObjectFact is ObjectCreateWithContextFact<InputElement, ConditionedActionGroup> createFact)
        {
            cag = createFact.Context;
        }

        return cag != null
            ? productDefinitionGraph.GetConditionedActionGroups(cag, GraphSearchLevels.CurrentLevel).ToList()
            : productDefinitionGraph.GetConditionedActionGroups(GraphSearchLevels.CurrentLevel).ToList();
    }

    private static IEnumerable<InputElement> GetObjectsToCheckForOption(IProductDefinitionGraph productDefinitionGraph, IObjectActionFact<InputElement> updateObjectFact)
    {
        var group = productDefinitionGraph.GetGroup(updateObjectFact.Object as Option);

        // For a create fact with a Group context, that context decides which group's options are
        // compared.
        if (updateObjectFact is ObjectCreateWithContextFact<InputElement, Group> createFact)
        {
            group = createFact.Context;
        }

        // The option itself is removed here by reference, and the uniqueness check excludes it
        // again.
        return productDefinitionGraph.GetOptionsFromGroup(group).Where(opt => !ReferenceEquals(opt, updateObjectFact.Object));
    }

    public override void Then1()
    {
        foreach (var whenResult in WhenResults)
        {
            if (whenResult.Object is Tuple<IObjectActionFact<InputElement>, string, object> restValue)
            {
                var violation = new RuleConstraintViolation(restValue.Item1.Object, this);
                var res = restValue.Item3;
                // The message lists the property key, the new value as text and the object's type.
                violation.InvolvedObjects = [restValue.Item2, res.ToString(), restValue.Item1.Object.Type];
                ConstraintViolations.Add(violation);
            }
        }
    }

    public override bool When1()
    {
        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
        // Only the first fact that sets Name or DefaultMlfb is checked per evaluation; later facts
        // are not.
        var updateObjectFact = FactLocator.Resolve<IObjectActionFact<InputElement>>(this)
            .FirstOrDefault(fact => fact.Properties.ContainsKey("Name") || fact.Properties.ContainsKey("DefaultMlfb"));

        if (updateObjectFact is null)
        {
            return false;
        }

        // Option values never take part in this uniqueness check.
        if (updateObjectFact.Object is OptionValue)
        {
            return false;
        }

        var objectsToCheck =
           GetObjectsToCheck(updateObjectFact, productDefinitionGraph);
        
        return CheckNamesAndMlfbsForUniqueness(objectsToCheck, updateObjectFact);
    }
}
