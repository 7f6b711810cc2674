/*
 * Warns for an ET200_PRO device when no module of the "Interfacemodule" article group is plugged
 * in its racks, unless MotionControlDeviceAnalyzer reports motion enabled for the device. This
 * rule overrides the Device overload of OnDeviceSelected, reads the graph from the SolutionGraph
 * property, and retracts nothing after adding its violation.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Specific.MotionControl;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// Warns if an ET200Pro solution has no interface module and no motion control is active.
    /// </summary>
    public class NoInterfaceModuleRule : BaseDeviceRuleEt200Pro
    {
        /// <summary>
        /// Created once in the constructor and reused for every device this rule instance checks.
        /// </summary>
        private readonly MotionControlDeviceAnalyzer _deviceAnalyzer;

        public NoInterfaceModuleRule()
        {
            _deviceAnalyzer = new MotionControlDeviceAnalyzer();
            RuleType = "Warning";
        }
        
        protected override void OnDeviceSelected(Device device)
        {
            var pluggedInterfaceModules = device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                                                .Where(iM => ProductService.IsMemberOfArticleGroup(iM.Mlfb, "Interfacemodule")).ToList();


            // The interface check comes first, so the analyzer is only consulted when no interface
            // module is plugged.
            if (pluggedInterfaceModules.Any() || IsMotionControlActive(device))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        private bool IsMotionControlActive(Device device)
        {
            // A null device counts as motion control inactive, and the analyzer is not called.
            return null != device && _deviceAnalyzer.IsMotionEnabled(device);
        }
    }
}
