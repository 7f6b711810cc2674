/*
 * Error rule for SimocodeProV and SimocodeProS devices that reports a device lacking a base
 * module. The exception is a device where every module plugged in its racks is one the analyzer
 * classes as current or voltage measuring. When a base module exists or that exception holds,
 * nothing is recorded, not even a conformity.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls
{
    public class NoBaseModuleRule : IndustrialControlsBaseDeviceRule
    {
        public NoBaseModuleRule(IIndustrialControlAnalyzer deviceAnalyzer) : base(deviceAnalyzer)
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var baseUnit = DeviceAnalyzer.GetBaseModule(device, deviceGraph, ProductService);
            if (null != baseUnit)
            {
                return;
            }

            var pluggedModules = DeviceAnalyzer.GetModulesPluggedInRacks(device, deviceGraph);
            // All() is true for an empty sequence, so a device with no base module and no plugged
            // modules is not flagged either.
            if (pluggedModules.All(module => DeviceAnalyzer.IsCurrentOrVoltageMeasuringModule(ProductService, module)))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == "SimocodeProV" || d.DeviceTypeId == "SimocodeProS");
        }
    }
}
