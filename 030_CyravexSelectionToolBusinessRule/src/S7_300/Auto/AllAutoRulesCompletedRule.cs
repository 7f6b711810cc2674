/*
 * Acts as a gate that matches only after each S7-300 auto rule in its list has recorded that it
 * passed. When() first defers to the base check. It then uses FactLocator to look up one
 * RulePassedFact per listed rule type and returns false at the first one that is absent. The
 * listed rules must therefore have run their Then() before this rule can match. When it does
 * match, Then() inserts its own passed fact, which later rules can look up the same way.
 */
using System.Linq;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

public class AllAutoRulesCompletedRule : BaseRule
{
    public AllAutoRulesCompletedRule()
    {
        RuleType = "Auto";
    }

    #region BaseRule implementation
    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Eleven rule types are checked in turn, and FirstOrDefault() returning null means that
        // rule has not yet inserted its passed fact. A rule missing from this list is not waited
        // for.
        if (FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }

        if (FactLocator.Resolve<IRulePassedFact<AdaptFailsafeTypeAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<Im365SecondSlotAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<SeparatorModuleAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<SetRackInfoAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<FrontConnectorCountChangeAutoRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }
        if (FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).FirstOrDefault() == null)
        {
            return false;
        }

        return true;
    }
    #endregion
}
