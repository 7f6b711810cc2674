/*
 * Applies SetRackInfoAutoRuleBase to ScalanceXR100WG devices. After the base Then, it inserts a
 * RulePassedFact so that later rules can see it has run.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR100WG.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule()
        : base("ScalanceXR100WG")
        {
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
