/*
 * Raises an "Info" violation on a device that has neither a power module nor a power supply. Both
 * checks are delegated to PowerModuleInspector and PowerSupplyInspector, which are built over the
 * product service and the rule's SolutionGraph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public class BaseNoPowerModuleRule : PureBaseDeviceRule
    {
        public BaseNoPowerModuleRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var powerModuleInspector = new PowerModuleInspector(ProductService, SolutionGraph);
            var powerSupplyInspector = new PowerSupplyInspector(ProductService, SolutionGraph);

            // The power supply inspector is consulted only when no power module was found.
            if (powerModuleInspector.HasPowerModule(device) || powerSupplyInspector.HasPowerSupply(device))
                return;
            
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
        }
    }
}
