/*
 * Applies BaseUnpluggedModulesInDeviceRule as a warning to ScalanceX300 devices, selecting only
 * devices that have at least one unplugged rack in the solution graph.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX300 {
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule {

        public UnpluggedModulesInDeviceRule() {
            RuleType = "Warning";
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ScalanceX300" == d.DeviceTypeId &&
                                                      d.GetArticlesUnplugged<Rack>(SolutionGraph).Any());

        }
    }
}
