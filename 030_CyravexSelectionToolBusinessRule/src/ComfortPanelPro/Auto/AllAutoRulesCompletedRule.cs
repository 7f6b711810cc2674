namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto;

using Business.Rules.Base;

/// <summary>
/// Checks for all ComfortPanelProAuto rules were completed .
/// </summary>
public class AllAutoRulesCompletedRule : BaseRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AllAutoRulesCompletedRule" /> class.
    /// </summary>
    public AllAutoRulesCompletedRule()
    {
        RuleType = Rule.RuleTypes.Auto;
    }

    /// <summary>
    /// Raise the error.
    /// </summary>
    public override void Then()
    {
        base.Then();

        // Marking done after base.Then lets later rules see that the whole auto chain has
        // finished.
        MarkAsDone<AllAutoRulesCompletedRule>();
    }

    /// <summary>
    /// Condition for the rule.
    /// </summary>
    /// <returns><c>True</c> if the rule was triggered, otherwise <c>false</c>.</returns>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Fires only after all four auto rules are marked done; any one missing keeps this rule
        // from firing.
        if (!IsDone<SetRackInfosAutoRule>())
        {
            return false;
        }

        if (!IsDone<SetKp12ModuleAutoRule>())
        {
            return false;
        }

        if (!IsDone<ClearLabelTextPropertyAutoRule>())
        {
            return false;
        }

        if (!IsDone<SetDefaultPropertiesAutoRule>())
        {
            return false;
        }

        return true;
    }
}
