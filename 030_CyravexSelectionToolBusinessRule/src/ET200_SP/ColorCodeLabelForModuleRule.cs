/*
 * Flags ET200SP devices whose modules carry a colour-code label accessory that differs from the
 * label article the product service derives from the module's own colour code. When selects
 * devices of type ET200_SP. For each one, OnDeviceSelected walks the device's order-only modules,
 * skips interface modules, and asks GetWrongColorCodedLabels for mismatching accessories. Each
 * mismatch adds a violation on the device and retracts the device and its graph from the fact
 * locator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class ColorCodeLabelForModuleRule : BaseDeviceRuleEt200Sp
    {
        public ColorCodeLabelForModuleRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            IEnumerable<Module> modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);
            foreach (Module module in modules)
            {
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                {
                    continue;
                }

                IEnumerable<Accessory> wrongColorCodedLabels = GetWrongColorCodedLabels(deviceGraph, module);
                foreach (Accessory invalidLabel in wrongColorCodedLabels)
                {
                    // One violation is added per mismatching label, so two wrong labels on one
                    // device give two violations for the same device.
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                }
            }
        }

        private IEnumerable<Accessory> GetWrongColorCodedLabels(ISolutionGraph deviceGraph, Module module)
        {
            // A label is reported only when the module has a ColourCode property and that code
            // maps to a non-empty label article number, so modules without a colour code never
            // produce violations. For example, a module whose code maps to label X with a
            // ColorCodeLabel accessory Y yields Y, while an accessory equal to X is dropped.
            return deviceGraph.GetAccessories(module)
                .Where(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "ColorCodeLabel"))
                .Select(accessory => new { accessory, colorLabelType = ProductService.GetArticlePropertyValue(module.Mlfb, "ColourCode") })
                .Where(a => null != a.colorLabelType)
                .Select(a => new { a.accessory, colorLabelMlfb = ProductService.GetColorCodeLabel(a.colorLabelType.AsString()) })
                .Where(a => !string.IsNullOrEmpty(a.colorLabelMlfb))
                .Where(a => a.accessory.Mlfb != a.colorLabelMlfb)
                .Select(a => a.accessory);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
