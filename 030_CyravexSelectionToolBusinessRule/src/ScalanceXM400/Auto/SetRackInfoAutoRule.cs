/*
 * Binds the shared rack info rule to "ScalanceXM400" devices and inserts a passed fact for this
 * rule once the base action has run.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule() : base("ScalanceXM400")
        {
        }
        
        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
