using System.Linq;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.SimaticNetSoftware.Auto;

/// <summary>
/// Rule to mark all other rules of this module as done.
/// </summary>
public class AllAutoRulesCompletedRule : BaseRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AllAutoRulesCompletedRule"/> class.
    /// </summary>
    public AllAutoRulesCompletedRule()
    {
        RuleType = Rule.RuleTypes.Auto;
    }

    /// <summary>
    /// Marks this rule as done
    /// </summary>
    public override void Then()
    {
        base.Then();
        // Inserts the passed fact directly instead of calling MarkAsDone, like
        // SetUserSelectionsAutoRule does.
        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    /// <summary>
    /// Matches when base rule is valid and the SetUserSelectionsAutoRule fact is present
    /// </summary>
    /// <returns>True if fact with marked done Fact of SetUserSelectionsAutoRule exists</returns>
    public override bool When()
    {
        // Any one passed fact for SetUserSelectionsAutoRule is enough to match.
        return base.When() && FactLocator.Resolve<IRulePassedFact<SetUserSelectionsAutoRule>>(this).FirstOrDefault() != null;
    }
}
