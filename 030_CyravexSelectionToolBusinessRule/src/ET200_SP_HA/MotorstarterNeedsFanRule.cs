/*
 * Limits the shared motor-starter fan check to ET200_SP_HA devices, and after the base Then
 * inserts a passed fact for this rule with itself as source.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class MotorstarterNeedsFanRule : BaseMotorstarterNeedsFanRule
    {
        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<MotorstarterNeedsFanRule>(),this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
