/*
 * Applies the inherited 500 V load group current check for ET200_SP_HA devices and, after the
 * inherited action, inserts a RulePassedFact for this rule type through FactLocator.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class LoadGroup500VCurrentExceededRule : BaseLoadGroup500VCurrentExceededRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<LoadGroup500VCurrentExceededRule>(), this);
        }
    }
}
