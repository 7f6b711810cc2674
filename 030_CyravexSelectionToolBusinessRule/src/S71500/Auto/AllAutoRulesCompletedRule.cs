/*
 * Acts as a gate that passes only once a fixed list of other rules has completed, then inserts its
 * own passed fact so later rules can wait on one marker. When resolves passed facts from
 * FactLocator for seven rules and then checks IsDone for five more, in that order. The first
 * missing marker returns false, so the gate stays closed until all twelve are present.
 */
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = RuleTypes.Auto;
        }

        public override void Then()
        {
            base.Then();

            // Inserted only after When has confirmed every marker, so its presence signals that
            // all listed rules have run.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // Each lookup asks FactLocator for the passed fact of one rule type; only its presence
            // matters, and the returned fact is never read.
            var whenResults = FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault();
            if (whenResults == null)
                return false;

            var lsitMustChangedRackLength = FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault();
            if (lsitMustChangedRackLength == null)
                return false;

            var listNotExistsRack = FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault();
            if (listNotExistsRack == null)
                return false;

            var listSetArticleProperties = FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault();
            if (listSetArticleProperties == null)
                return false;

            var listSetDeviceProperties = FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault();
            if (listSetDeviceProperties == null)
                return false;

            var setSimaticSiplusCatalog = FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).FirstOrDefault();
            if (setSimaticSiplusCatalog == null)
                return false;

            // Uses Any where the lookups above use FirstOrDefault; both require at least one such
            // fact.
            var hasDisableSizerCpuSlot = FactLocator.Resolve<IRulePassedFact<DisableSizerCpuSlotAutoRule>>(this).Any();
            if (!hasDisableSizerCpuSlot)
                return false;

            if (!IsDone<SyncRedundantRackAutoRule>())
                return false;

            if (!IsDone<SyncRedundantModulesAutoRule>())
                return false;

            if (!IsDone<SyncRedundantAccessoriesAutoRule>())
                return false;

            if (!IsDone<RedundantDeviceCreateSelfConnectingNetworkAutoRule>())
                return false;

            if (!IsDone<SetSlotsForModuleAutoRule>())
                return false;

            return true;
        }
    }
}
