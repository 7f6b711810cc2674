/*
 * Acts as a gate that passes only once six equipment-identifier auto rules have each been marked
 * done. When that holds, it records its own completion so that other rules can test for it. The
 * order of the checks does not change the result. Each failed check simply returns false early and
 * leaves this rule not done.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<EquipmentIdentifierDefaultValuesAutoRule>())
            {
                return false;
            }
            
            if (!IsDone<EquipmentIdentifierRemoveNoneExistingAutoRule>())
            {
                return false;
            }
            
            if (!IsDone<EquipmentIdentifierInheritValuesAutoRule>())
            {
                return false;
            }

            if (!IsDone<RemoveEquipmentIdentifierFromPseudoArticlesAutoRule>())
            {
                return false;
            }
            
            if (!IsDone<SanitizeEquipmentIdentifiersAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetAccessoryEquipmentIdentifierAutoRule>())
            {
                return false;
            }
            
            // Completion is recorded inside When itself, so nothing here needs a Then override for
            // this rule to count as done.
            MarkAsDone<AllAutoRulesCompletedRule>();
            return true;
        }
    }
}
