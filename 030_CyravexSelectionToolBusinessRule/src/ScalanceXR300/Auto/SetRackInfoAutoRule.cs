/*
 * Runs the shared rack info rule for device type ScalanceXR300 and, after its Then, inserts this
 * rule's passed fact.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule() : base("ScalanceXR300")
        {
        }

        public override void Then()
        {
            base.Then();
            this.FactLocator.Insert(new Rule.Fact.RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
