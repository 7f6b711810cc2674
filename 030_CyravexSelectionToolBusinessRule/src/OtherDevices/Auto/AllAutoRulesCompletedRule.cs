/*
 * Completion gate for the OtherDevices auto rules that works through inserted facts instead of
 * MarkAsDone. When matches only once a passed fact for
 * RemoveDummyOtherDeviceArticleFromOrderListAutoRule can be resolved, and Then inserts such a fact
 * for this rule.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.OtherDevices.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            this.RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();

            this.FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (this.FactLocator.Resolve<IRulePassedFact<RemoveDummyOtherDeviceArticleFromOrderListAutoRule>>(this).FirstOrDefault() == default)
            {
                return false;
            }

            return true;
        }
    }
}
