/*
 * ScalanceXC300 version of SetRackInfoAutoRuleBase. When waits for NotExistsRackAutoRule to be
 * done before running the base condition. Then marks this rule done after the base work, and
 * FunctionExtenderAutoRule waits on that.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule() : base("ScalanceXC300")
        {
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<SetRackInfoAutoRule>();
        }

        public override bool When()
        {
            if (!IsDone<NotExistsRackAutoRule>())
                return false;

            return base.When();
        }
    }
}
