/*
 * Applies SetRackInfoAutoRuleBase to ScalanceXR300EEC devices. After the base Then, it inserts a
 * RulePassedFact so that prerequisite checks in later rules can see it has run.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300EEC.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule()
        : base("ScalanceXR300EEC")
        {
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
