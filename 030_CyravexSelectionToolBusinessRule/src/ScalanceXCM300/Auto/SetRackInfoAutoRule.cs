/*
 * Applies the shared rack info rule to "ScalanceXCM300" devices, gated on NotExistsRackAutoRule
 * being marked done. Then marks this rule done after the base action.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule        ;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXCM300.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule()
            : base("ScalanceXCM300")
        {
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<SetRackInfoAutoRule>();
        }

        public override bool When()
        {
            // The prerequisite is checked before base.When, so the base check only runs once the
            // rack creation rule has recorded completion.
            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            return base.When();
        }
    }
}
