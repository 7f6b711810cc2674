using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

///<summary>
/// Rule that triggers after other auto rules have fired. Can be used to trigger rules that should be performed last
///</summary>
public class AllAutoRulesCompletedRule : BaseRule
{
    public AllAutoRulesCompletedRule()
    {
        RuleType = "Auto";
    }

    public override void Then()
    {
        base.Then();
        // The inserted fact is what the device rules wait for in their When checks.
        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    /// <summary>
    /// Fires only once the general device type check and all three S7_1200_G2 auto rules have
    /// recorded their passed facts.
    /// </summary>
    public override bool When()
    {
        if (!base.When())
            return false;

        if (!FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).Any()) // General
            return false;

        if (!FactLocator.Resolve<IRulePassedFact<MustChangeRackLengthAutoRule>>(this).Any())
            return false;

        if (!FactLocator.Resolve<IRulePassedFact<ChangeSlotsByCpuAutoRule>>(this).Any())
            return false;

        if (!FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).Any())
            return false;

        return true;
    }
}
