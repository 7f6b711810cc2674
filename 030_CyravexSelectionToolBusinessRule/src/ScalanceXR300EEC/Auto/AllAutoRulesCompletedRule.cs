/*
 * Closes the ScalanceXR300EEC automatic phase once the base checks pass and
 * ArticleInWrongDeviceTypeRule, NotExistsRackAutoRule, SetRackInfoAutoRule and
 * CreateDc24VoltNetworkInterfaceAutoRule are all done. Then sets this rule's own done mark.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300EEC.Auto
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
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<ArticleInWrongDeviceTypeRule>())
            {
                return false;
            }
            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }
            if (!IsDone<SetRackInfoAutoRule>())
            {
                return false;
            }
            // CreateDc24VoltNetworkInterfaceAutoRule can fire only after the two rack rules are
            // done, so this check is normally the last of the four to pass.
            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }
           
            return true;
        }
    }
}
