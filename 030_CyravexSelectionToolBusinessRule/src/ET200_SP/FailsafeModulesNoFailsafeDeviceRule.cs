/*
 * Reports an error on an ET200_SP device whose "Failsafe" setting is falsy but which still has
 * plugged modules with the "IsFailsafe" article property. The candidate list is narrowed in
 * stages: motor starters go first, then the "Cpu", "Interfacemodule" and
 * "TechnologyModuleServoDrive" article groups. Each stage returns early when nothing is left. If
 * any module survives all filters, one violation is recorded and the device and its graph are
 * retracted from the fact locator.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     This rule checks if the device is not in failsafe mode, but fail save modules are used.
    /// </summary>
    public class FailsafeModulesNoFailsafeDeviceRule : BaseMotorStarterRuleEt200Sp
    {
        public FailsafeModulesNoFailsafeDeviceRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // Any value that IsFalsy does not reject counts as failsafe. A failsafe device may
            // carry failsafe modules, so there is nothing to check.
            var isIt200SpFailsafe = !device["Failsafe"].IsFalsy();
            if (isIt200SpFailsafe)
                return;

            // Get all modules with failsafe input (and not motor starters)
            var failSaveModules = device.GetPluggedModulesInRacksByArticleProperty("IsFailsafe", deviceGraph, ProductService)
                .Where(m => !IsMotorStarter(m)).ToList();

            // Each later filter only removes modules, so an empty list here already means no
            // violation. These early returns skip the remaining article-group lookups.
            if (!failSaveModules.Any())
                return;

            // Exclude cpus because they can be failsafe
            var failSaveIoModules = failSaveModules
                .Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).ToList();

            if (!failSaveIoModules.Any())
                return;

            // Exclude interface modules because they can be failsafe
            var failSaveFailSafeIoModules = failSaveIoModules
                .Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule")).ToList();

            if (!failSaveFailSafeIoModules.Any())
                return;

            // Exclude Drive based failsafe modules
            var notDriveBasedFailSaveFailSafeIoModules = failSaveFailSafeIoModules
                .Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "TechnologyModuleServoDrive")).ToList();

            if (!notDriveBasedFailSaveFailSafeIoModules.Any())
                return;

            // A violation is raised once per device, whatever the number of offending modules. The
            // retractions follow it, so they happen only in the violating case.
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        /// <summary>
        /// Motor starters are recognised by membership of the "MotorStarter" article group, not by
        /// any property of the module itself.
        /// </summary>
        private bool IsMotorStarter(Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "MotorStarter");

        public override bool When()
        {
            // The base check runs first; the device-type scan happens only if it passes.
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
