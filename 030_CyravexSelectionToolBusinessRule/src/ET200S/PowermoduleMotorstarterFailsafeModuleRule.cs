/*
 * Reports an error for a failsafe ET200_S device when a motor-starter load group holds a failsafe
 * module but is fed by a module in both the PowermoduleMotorstarter and Standard article groups.
 * The device's load-group fact is resolved through FactLocator, and its motor-starter groups are
 * walked in order. The first matching group adds one violation, retracts the device and its graph,
 * and ends the call.
 */
using ArticleGroupId = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class PowermoduleMotorstarterFailsafeModuleRule : BaseDeviceRuleEt200S
    {
        public PowermoduleMotorstarterFailsafeModuleRule() => RuleType = "Error";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // A falsy Failsafe property ends the check before any fact is looked up.
            if (((KeyValueContainer<string, object>)device)["Failsafe"].IsFalsy())
            {
                return;
            }
            // First throws when no load-group fact matches this device, unlike the FirstOrDefault
            // guard used by the other rules here.
            IEnumerable<LoadGroupModule> motorStarters = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).First(fac => fac.Device == device).LoadGroupsMotorStarter;
            // A module counts as failsafe only when its IsFailsafe value reads true; a null result
            // becomes false through GetValueOrDefault.
            foreach (LoadGroupModule motorStarter in motorStarters)
            {
                // A load group without any failsafe module is skipped, so later load groups are
                // still examined.
                if (!motorStarter.Modules.Any(mod => ProductService.GetArticlePropertyValue(mod.Mlfb, "IsFailsafe", p => (bool ?) p.AsBool()).GetValueOrDefault()))
                {
                    continue;
                }
                // The supplying module decides the outcome, and it must be in both article groups
                // at once; being in only one of them raises nothing.
                Module moduleWithSupply = motorStarter.ModuleWithSupply;
                List<string> articleGroupNamesModuleWithSupply = ProductService.GetArticleGroupNames(moduleWithSupply.Mlfb).ToList();
                bool isStandardModule = articleGroupNamesModuleWithSupply.Contains(ArticleGroupId.PowermoduleMotorstarter) && articleGroupNamesModuleWithSupply.Contains(ArticleGroupId.Standard);
                if (isStandardModule)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    // Returning after the retracts means at most one violation is added per call,
                    // however many groups match.
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }
            }
        }

        /// <summary>
        /// The rule is active only when the base conditions hold and IterateDevices is given a
        /// predicate that picks the "ET200_S" device type.
        /// </summary>
        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
