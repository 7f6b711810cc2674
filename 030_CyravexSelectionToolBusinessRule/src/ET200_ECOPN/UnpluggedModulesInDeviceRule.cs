/*
 * Runs the inherited unplugged-module check for ET200_ECOPN devices and reports its findings as
 * warnings, as the constructor sets through RuleType.
 */
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN
{
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        public UnpluggedModulesInDeviceRule()
        {
            RuleType = "Warning";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ECOPN" == d.DeviceTypeId);
        }
    }
}
