/*
 * Runs the shared motor-starter fan check on ET200_SP devices. After the base Then has run, it
 * inserts a RulePassedFact for this rule type that other rules can match on.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MotorstarterNeedsFanRule : BaseMotorstarterNeedsFanRule
    {
        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<MotorstarterNeedsFanRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
