/*
 * Fires once all of the listed ET200S auto rules have inserted their passed facts, and then
 * inserts its own passed fact. The order in which the prerequisite rules ran does not matter here;
 * only their facts are checked. Any one missing fact makes When return false, so the rule waits
 * until the last prerequisite has run.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Et200S.Auto;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class AllAutoRulesCompletedRule : BaseRule
{
    public AllAutoRulesCompletedRule()
    {
        RuleType = RuleTypes.Auto;
    }

    public override void Then()
    {
        base.Then();
        // Marks the end of the auto phase so that later rules can depend on this single fact.
        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    public override bool When()
    {
        if (!base.When()) return false;

        // Thirteen prerequisites are checked with FirstOrDefault against null, and two more with
        // Any. Both forms fail only when no fact of that type exists.
        if (FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<BrakeControlNewSlotAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<DeleteNamelessSlotsAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<DistanceModuleNewSlotAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<DpMasterInterfaceNewSlotAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<ImWithCpuChangeSlotNamesAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<FindLoadGroupsAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<FkitStandardMotorStarterSolutionLocalLoadGroupAutoRule>>(this).FirstOrDefault() is null) return false;
        if (FactLocator.Resolve<IRulePassedFact<AddPenBlockAutoRule>>(this).FirstOrDefault() is null) return false;

        // These two rules count as passed once at least one fact of their type is present.
        if (!FactLocator.Resolve<IRulePassedFact<MaxSumCurrentAutoRule>>(this).Any()) return false;
        if (!FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).Any()) return false;

        // Reached only when all fifteen passed facts were found.
        return true;
    }
}
