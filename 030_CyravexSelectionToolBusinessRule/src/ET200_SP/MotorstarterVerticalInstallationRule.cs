/*
 * Restricts the shared vertical-installation check for motor starters to ET200_SP devices. Unlike
 * the fan and ship-building rules, it adds no passed fact of its own.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Rule;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MotorstarterVerticalInstallationRule : BaseMotorstarterVerticalInstallationRule
    {
        public override bool When()
            => base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
    }
}
