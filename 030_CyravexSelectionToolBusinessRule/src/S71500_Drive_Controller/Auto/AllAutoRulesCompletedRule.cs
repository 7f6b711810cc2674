/*
 * Decides when the S7-1500 drive controller auto rules count as finished. When succeeds only if
 * the base check passes and FactLocator holds pass facts for both NotExistsRackAutoRule and
 * SetDevicePropertiesAutoRule. Then inserts this rule's own pass fact, so rules that wait on it
 * can then run.
 */
using System.Linq;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }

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

            // FirstOrDefault turns an empty fact set into null, so this rule stays unfired until
            // the other rule has inserted its pass fact; either missing fact returns false.
            var notExistsRackAutoRuleFact = FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault();
            if (notExistsRackAutoRuleFact == null)
            {
                return false;
            }
            var setDevicePropertiesAutoRuleFact = FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault();
            if (setDevicePropertiesAutoRuleFact == null)
            {
                return false;
            }

            return true;
        }
    }
}
