/*
 * Runs the shared rack info rule for device type ScalanceXRH300, then inserts this rule's passed
 * fact after the shared Then.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto
{
    public class SetRackInfoAutoRule: SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule() : base("ScalanceXRH300")
        {
        }

        public override void Then()
        {
            base.Then();
            this.FactLocator.Insert(new Rule.Fact.RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
