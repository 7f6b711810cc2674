/*
 * Reports an error when the backplane bus current drawn by an ET200M device reaches its maximum.
 * The check runs only when an interface module is plugged in a rack. Both values come from the
 * calculation service by key, and a violation retracts the device and its graph.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class PowerSupplyNotEnoughRule : BaseDeviceRuleEt200M
    {
        public PowerSupplyNotEnoughRule()
        {
            RuleType = RuleTypes.Error;
        }

        /// <summary>
        /// Is called when the rule is triggered.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var pluggedModulesInDevice = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            bool isInterfaceModulePlugged =
                pluggedModulesInDevice.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"));

            // Without an interface module no current limit is computed, so such a device passes
            // without a violation.
            if (!isInterfaceModulePlugged)
            {
                return;
            }

            var maxCurrentBackplaneBus =
                CalculationService.CalculateValueWithUnit("Limits.BackplaneBusCurrent.Max", device, deviceGraph);

            var currentCurrentBackplaneBus =
                CalculationService.CalculateValueWithUnit("Limits.BackplaneBusCurrent.Current", device, deviceGraph);

            // Equality already counts as a violation: a maximum of 1.2 and a current of 1.2 are
            // reported. The maximum goes into InvolvedObjects as a plain double.
            if (maxCurrentBackplaneBus <= currentCurrentBackplaneBus)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { maxCurrentBackplaneBus.AsDouble() }
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
