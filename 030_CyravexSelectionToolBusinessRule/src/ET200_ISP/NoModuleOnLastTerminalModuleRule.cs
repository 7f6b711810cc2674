/*
 * Warns when the last electronic module in a rack of an ET200_ISP device lacks a PseudoArticle
 * accessory. For each unplugged rack of the device, GetLastModule walks the slots in order and
 * keeps the final module in the ElectronicModule group. Racks without such a module are skipped,
 * and each rack whose last module has no such accessory adds its own violation.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class NoModuleOnLastTerminalModuleRule : BaseDeviceRuleEt200Isp
    {
        public NoModuleOnLastTerminalModuleRule()
        {
            RuleType = "Warning";
        }
        
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            foreach (var rack in racks)
            {
                var lastModule = GetLastModule(deviceGraph, rack);

                if (null == lastModule)
                {
                    continue;
                }

                if (!lastModule.GetAccessories(deviceGraph).Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "PseudoArticle")))
                {
                    ConstraintViolations.Add(new Rule.RuleConstraintViolation { Object = device, Rule = this });
                }
            }
        }

        /// <summary>
        /// Later slots overwrite earlier matches, so the result is the electronic module in the
        /// last slot in enumeration order, or null when the rack has none.
        /// </summary>
        Module GetLastModule(ISolutionGraph deviceGraph, Rack rack)
        {
            var slots = rack.GetSlots(deviceGraph);

            Module lastModule = null;
            foreach (var slot in slots)
            {
                var module = slot.PluggedModule(deviceGraph);
                // Empty slots are skipped without resetting the current candidate.
                if (null == module)
                {
                    continue;
                }

                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "ElectronicModule"))
                {
                    lastModule = module;
                }
            }

            return lastModule;
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
