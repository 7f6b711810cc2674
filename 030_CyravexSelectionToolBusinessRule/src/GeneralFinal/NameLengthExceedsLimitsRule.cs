/*
 * Reports an error for each changed identifiable whose name is empty or longer than 100
 * characters, then retracts it through the FactLocator. When asks the change-tracking service for
 * changed objects and stores the whole collection as one RuleConstraint. Then flattens those
 * collections, checks each non-null name and marks the rule done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Prueft, ob die Laenge des Namens in den Grenzen liegt,
/// vorerst geht es hierbei nur um aenderbare Namen.
/// </summary>
public class NameLengthExceedsLimitsRule : BaseRule
{

    /// <summary>
    /// The service is resolved again on every access and is not cached.
    /// </summary>
    protected IChangeTrackingService ChangeTrackingService => FactLocator.ResolveGlobal<IChangeTrackingService>();

    public NameLengthExceedsLimitsRule()
    {
        RuleType = Rule.RuleTypes.Error;
    }

    public override void Then()
    {
        base.Then();

        // Each when result is itself a collection of identifiables, so SelectMany turns them into
        // one flat sequence.
        IEnumerable<Identifiable> identifiables = GetWhenResultObjects<IEnumerable<Identifiable>>().SelectMany(identifiable => identifiable);
        
        foreach (Identifiable identifiable in identifiables)
        {
            // The cast requires every changed identifiable to be a GraphElement; any other type
            // throws InvalidCastException.
            string? name = ((GraphElement)identifiable).Name;

            if (name is null)
            {
                continue;
            }
            
            // Allowed lengths are 1 to 100 inclusive: 0 or 101 characters is a violation, 100 is
            // not.
            if (name.Length < 1 || name.Length > 100) {

                ConstraintViolations.Add(new RuleConstraintViolation { Object = identifiable, Rule = this, Type = WhenResultType.ConstraintViolation}
                    );
                
                // The retract comes right after the violation is recorded, for the same object.
                FactLocator.Retract(identifiable);
            }
        }
        
        MarkAsDone<NameLengthExceedsLimitsRule>();
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        IEnumerable<Identifiable> changedObjects = RuleHelper.GetChangedObjects<Identifiable>(ChangeTrackingService);
        
        // With nothing changed the rule doesn't fire, so Then does not run and the rule is not
        // marked done in that pass.
        if (!changedObjects.Any())
        {
            return false;
        }
        
        WhenResults.Add(new RuleConstraint(changedObjects, this));
        
        return true;
    }
}
