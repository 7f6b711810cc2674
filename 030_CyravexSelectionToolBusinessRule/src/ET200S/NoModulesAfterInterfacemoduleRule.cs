/*
 * Warns about an ET200S device whose racks contain nothing but interface modules when at least one
 * of them is in neither "InterfacemoduleCompact" nor "Cpu". OnDeviceSelected checks three things
 * in order: interface modules exist, every plugged module is one, and at least one is not compact
 * or CPU. GetInterfaceModules, HasOnlyIms and IsCompactModuleOrCpu each query ProductService by
 * article group.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;


namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class NoModulesAfterInterfacemoduleRule : BaseDeviceRuleEt200S
    {

        public NoModulesAfterInterfacemoduleRule()
        {
            RuleType = "Warning";
        }

        private IEnumerable<Module> GetInterfaceModules(ISolutionGraph deviceGraph, Device device)
        {
            return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService);
        }

        private bool HasOnlyIms(ISolutionGraph deviceGraph, Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(deviceGraph).All(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"));
        }

        private bool IsCompactModuleOrCpu(Module module)
        {
            var mlfb = module.Mlfb;
            var isIms = ProductService.IsMemberOfArticleGroup(mlfb, "InterfacemoduleCompact");
            var isCpu = ProductService.IsMemberOfArticleGroup(mlfb, "Cpu");
            return isIms || isCpu;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // The list is built once because it is tested twice below.
            var interfaceModules = GetInterfaceModules(deviceGraph, device).ToList();
            if (!interfaceModules.Any())
            {
                return;
            }

            // HasOnlyIms uses All, which is true for an empty set; the earlier return for no
            // interface modules keeps that case from reaching the final check.
            if (!HasOnlyIms(deviceGraph, device))
            {
                return;
            }

            // For example, two interface modules of which one is compact give a warning, while a
            // single compact interface module does not.
            if (interfaceModules.Any(mod => !IsCompactModuleOrCpu(mod)))
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
