/*
 * Reports an error for an S7_1200 device not marked as failsafe that has a plugged module with
 * property "IsFailsafe" belonging to article group "ElectronicModule". A failing device is
 * retracted from the fact store.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.S7_1200.Auto;
using System.Linq;


namespace Cyravex.SelectionTool.Business.Rules.S7_1200
{
    public class StandardDeviceWithFailsafeModuleRule : BaseDeviceRuleS71200
    {
        public StandardDeviceWithFailsafeModuleRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) return;

            // A device whose "Failsafe" property is truthy may hold such modules, so nothing is
            // checked.
            if (device.GetProperty("Failsafe").IsTruthy()) return;

            var modules = device.GetPluggedModulesInRacksByArticleProperty("IsFailsafe", deviceGraph, ProductService).ToList();
            if (!modules.Any()) return;

            // Failsafe modules outside the "ElectronicModule" group alone do not trigger the
            // error.
            if (!modules.Any(module =>  ProductService.IsMemberOfArticleGroup(module.Mlfb, "ElectronicModule"))) return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { device.Name, device.DeviceTypeId }
            });

            // Only the device is retracted here. PowerSupplyNotEnoughRule and WidthExceededRule
            // retract the graph as well.
            FactLocator.Retract(device);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
