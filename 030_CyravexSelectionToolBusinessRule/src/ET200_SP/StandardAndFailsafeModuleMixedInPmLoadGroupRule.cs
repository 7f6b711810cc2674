using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using PropertyNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Keys;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// Reports an error when a fail-safe power module shares its load group with non-fail-safe
    /// modules and also with fail-safe modules that are not power modules.
    /// </summary>
    public class StandardAndFailsafeModuleMixedInPmLoadGroupRule : BaseDeviceRuleEt200Sp
    {
        public StandardAndFailsafeModuleMixedInPmLoadGroupRule()
        {
            RuleType = RuleTypes.Error;
        }
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            //Get the Device
            var device = GetDevice(deviceGraph);

            // goto next rule if for some reason no device exists
            if (null == device) return;

            //Get active Power Modules
            var activePowerModuleGroups = new List<string>()
            {
                ArticleGroupNames.PowermoduleElectronic
            };

            //Get Modules in the active power module groups
            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, activePowerModuleGroups, deviceGraph, ProductService, true);

            //Get Modules that are failsafe such as PM-600F
            modules = modules.Where(module => ProductService.GetArticlePropertyValue(module.Mlfb, PropertyNames.IsFailsafe).AsBool()).ToList();
            // Without a fail-safe electronic power module there is nothing to check, and the load
            // group fact is not read.
            if (!modules.Any())
            {
                return;
            }

            // get the load groups calculated by Load Group Building
            var loadGroups = new List<LoadGroupAccessory>(FactLocator.Resolve<ILoadGroupsEt200SpFact>(this).First(fac => fac.Device == device).LoadGroupsElectronicModules);

            // The load groups come from the load group fact for this device. First throws if no
            // fact exists for the device, which When does not check.
            foreach (var pM in modules)
            {
                // Power modules are matched to load groups by the module object itself.
                var loadGroup = loadGroups.FirstOrDefault(lg => lg.Modules.Contains(pM));

                // A power module that belongs to no load group ends the check for the whole
                // device.
                if (loadGroup is null) return;

                // Check if there is an standard pm in that loadgroup
                var standardPmInLoadGroup = loadGroup.Modules.Where(mod => !ProductService.GetArticlePropertyValue(mod.Mlfb, PropertyNames.IsFailsafe).AsBool());

                // Check if there is an failsave module that is not a failsafepm in that loadgroup
                var failSafeModules = loadGroup.Modules.Where(mod => ProductService.GetArticlePropertyValue(mod.Mlfb, PropertyNames.IsFailsafe).AsBool() && !ProductService.IsMemberOfArticleGroup(mod.Mlfb, ArticleGroupNames.PowermoduleElectronic));

                // Both kinds must be present. The fail-safe power module itself counts as neither
                // kind.
                if (standardPmInLoadGroup.Any() && failSafeModules.Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });

                    // The device and its graph are retracted, and only one violation is reported
                    // per device.
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }
            }
        }

        /// <summary>
        /// The rule waits until OneBaseUnitPerModuleRule has inserted its passed fact, so load
        /// groups are built on a valid slot layout.
        /// </summary>
        public override bool When()
        {
            //Check if there was any Module Redundance Check
            if (FactLocator.Resolve<IRulePassedFact<OneBaseUnitPerModuleRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
