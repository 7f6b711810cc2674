/*
 * Runs the shared ship-building installation check for motor starters on ET200_SP devices. After
 * the base Then, it records a RulePassedFact for this rule type.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MotorstarterShipBuildingInstallationRule : BaseMotorstarterShipBuildingInstallationRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            // The passed fact is inserted only after base.Then has completed, so it is present
            // only once the base work is done.
            FactLocator.Insert(new RulePassedFact<MotorstarterShipBuildingInstallationRule>(), this);
        }
    }
}
