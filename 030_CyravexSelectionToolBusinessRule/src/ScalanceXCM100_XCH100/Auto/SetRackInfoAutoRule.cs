/*
 * Binds the shared rack info rule to the "ScalanceXCM100_XCH100" device type through the base
 * constructor. After the base action it inserts a passed fact for this rule, so dependent rules
 * can see that it has run.
 */
using Cyravex.Rule        ;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto
{
    public class SetRackInfoAutoRule : SetRackInfoAutoRuleBase
    {
        public SetRackInfoAutoRule()
            : base("ScalanceXCM100_XCH100")
        {
        }
        
        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
