/*
 * Binds SetRackInfoAutoRuleBase to the ScalanceX500 device type, and after the base action inserts
 * a RulePassedFact for this rule.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule() : base("ScalanceX500") { }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
