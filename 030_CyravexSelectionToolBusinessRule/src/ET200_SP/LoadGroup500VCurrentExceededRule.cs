/*
 * Runs the shared 500 V load group current check for ET200_SP devices. After base.Then returns, it
 * inserts a RulePassedFact for this rule type so that other rules can wait on it through
 * FactLocator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class LoadGroup500VCurrentExceededRule : BaseLoadGroup500VCurrentExceededRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<LoadGroup500VCurrentExceededRule>(), this);
        }
    }
}
