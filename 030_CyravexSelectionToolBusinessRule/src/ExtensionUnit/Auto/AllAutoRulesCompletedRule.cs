using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto;

/// <summary>
/// Diese Rule sorgt dafür, dass der Rulechecker in einen Loop läuft,
/// bis alle anderen Auto-Rule über eine bestimmte Menge Fakten positive gecheckt werden.
/// </summary>
public class AllAutoRulesCompletedRule : BaseRule
{
    /// <inheritdoc />
    public AllAutoRulesCompletedRule()
    {
        RuleType = "Auto";
    }

    /// <inheritdoc />
    public override void Then()
    {
        base.Then();
        MarkAsDone<AllAutoRulesCompletedRule>();
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
            return false;

        // Once its own done flag is set, the rule does not fire again.
        if (IsDone<AllAutoRulesCompletedRule>())
            return false;

        // Every listed auto rule must be marked done before this rule passes.
        if (!IsDone<RfidReaderSelectedAutoRule>())
            return false;
        
        if (!IsDone<SetKp12ModuleAutoRule>())
            return false;
        
        if (!IsDone<ClearLabelTextPropertyAutoRule>())
            return false;
        
        if (!IsDone<SetDefaultPropertiesAutoRule>())
            return false;
        
        return true;
    }
}
