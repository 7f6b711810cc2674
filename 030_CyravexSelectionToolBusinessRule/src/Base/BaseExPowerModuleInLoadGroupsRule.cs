/*
 * Error rule that flags a device with Ex modules when any load group contains an Ex module but
 * does not begin with an Ex power module, then retracts the device from FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public class BaseExPowerModuleInLoadGroupsRule : PureBaseDeviceRule
    {
        public BaseExPowerModuleInLoadGroupsRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(Device device)
        {
            var exModulesHelper = new ExModulesHelper(SolutionGraph, ProductService);

            if (!exModulesHelper.HasExModules(device)) return;

            // Load groups are expected to be non-empty, since First reads each group's starting
            // module.
            if (!exModulesHelper.GetLoadGroups(device).Any(loadGroup => !exModulesHelper.IsExPowerModule(loadGroup.Modules.First()) && loadGroup.Modules.Any(exModulesHelper.IsExModule))) return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            FactLocator.Retract(device);
        }
    }
}
