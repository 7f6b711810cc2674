/*
 * Limits the shared shipbuilding-installation check for motor starters to ET200_SP_HA devices.
 * After the base Then, it inserts a passed fact for this rule.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class MotorstarterShipBuildingInstallationRule : BaseMotorstarterShipBuildingInstallationRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<MotorstarterShipBuildingInstallationRule>(),this);
        }
    }
}
