/*
 * Applies BaseUnpluggedModulesInDeviceRule as a warning to ScalanceX500 devices. Unlike the
 * ScalanceX300 variant, it selects every ScalanceX500 device without first requiring an unplugged
 * rack.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500 {
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule {

        public UnpluggedModulesInDeviceRule() {
            RuleType = "Warning";
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ScalanceX500" == d.DeviceTypeId);
        }

    }

}
