/*
 * Acts as a gate at the end of the ET200 SP automatic rule run. Its condition holds only once
 * every listed auto rule has left a passed fact in the fact locator, and its action then records a
 * passed fact of its own. Each check resolves IRulePassedFact for one rule type, scoped to this
 * rule, and treats an empty result as not yet run. Rules such as CleanSlotVisibilityAutoRule,
 * ColorCodeLabelAutoRule and DisableRackOrderAutoRule insert their fact at the end of their Then,
 * so this condition cannot hold before those actions have finished. An auto rule that must finish
 * first needs one more check here.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.Rule.Fact;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            // Puts the rule in the automatic rule group, with the same value that
            // ChangeSlotCountAutoRule and ColorCodeLabelAutoRule set.
            RuleType = "Auto";
        }

        public override void Then()
        {
            // Runs the base action first, so the passed fact below is inserted only after that
            // work.
            base.Then();
            
            // Publishes completion, scoped to this rule instance through the second argument, the
            // same way the checks in When resolve facts with this.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            // The base condition is checked before any fact lookup, so if it fails, none of the
            // lookups run.
            if (!base.When())
            {
                return false;
            }
            // Check if ChangeSlotCountRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<ChangeSlotCountAutoRule>>(this).FirstOrDefault())
            {
                // FirstOrDefault yields null when no fact of that type has been inserted; one fact
                // is enough, and duplicates change nothing.
                return false;
            }
            // This check has no comment of its own but is required like every other one; the order
            // of the checks only decides which lookup stops the chain first, not the result.
            if (null == FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if CleanSlotVisibilityRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<CleanSlotVisibilityAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if ColorCodeLabelRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<ColorCodeLabelAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if NotExistsRackRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if NotExistsET200ALRackRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<NotExistsEt200AlRackAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if DisableRackOrderRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<DisableRackOrderAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if DistanceRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<SlotDistanceAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if MustChangedRackLengthRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if ReferenceLabelRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<ReferenceLabelAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if AddPlugForDirectConnectionRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<AddPlugForDirectConnectionAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if FindLoadGroupsRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<FindLoadGroupsAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if SetArticlePropertiesRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if SetDevicePropertiesRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if SetSupplyVoltageServoDrivesRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<SetSupplyVoltageServoDrivesAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if TerminalElementAutoRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<TerminalElementAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if RenameSlotByEt200AlRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<RenameSlotByEt200AlAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if ImWithCpuRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<ImWithCpuChangeSlotNamesAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if SetSimaticSiplusCatalogRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).FirstOrDefault())
            {
                // The rule type here has no Auto suffix, but it is required exactly like the
                // others.
                return false;
            }
            // Check if DisableSizerCpuRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<DisableSizerCpuSlotAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if PlugArticlesIntoPowerSupplyPotentialGroupRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<PlugArticlesIntoPowerSupplyPotentialGroupAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Check if SetSlotsForModuleRule was executed
            if (null == FactLocator.Resolve<IRulePassedFact<SetSlotsForModuleAutoRule>>(this).FirstOrDefault())
            {
                return false;
            }
            // Reached only when every lookup above found a fact; a single missing fact returns
            // false earlier and leaves the condition unmet.
            return true;
        }
    }
}
