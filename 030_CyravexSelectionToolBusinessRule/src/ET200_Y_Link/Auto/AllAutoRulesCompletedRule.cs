using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200_Y_Link.Auto;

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

        // Completion is recorded as an inserted fact instead of a done mark.
        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
            return false;

        // Waits until CreateArticleAutoRule has posted its passed fact.
        if (FactLocator.Resolve<IRulePassedFact<CreateArticleAutoRule>>(this).FirstOrDefault() is null)
            return false;

        return true;
    }
}
