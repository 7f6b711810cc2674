/*
 * Reports an error for a failsafe ET200S device, other than one whose FailsafeType is "ProfiSafe",
 * when one of its solution-local load groups holds more than one module of article group
 * "PowermodulePmdF3". When limits the rule to devices with DeviceTypeId "ET200_S" once the base
 * condition holds. OnDeviceSelected reads the device's load groups from the ILoadGroupsEt200SFact
 * that matches it in the fact locator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using System.Linq;


namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class MoreThanOnePowermodulePmdF3InSolutionLocalLoadgroupRule: BaseDeviceRuleEt200S
    {
        public MoreThanOnePowermodulePmdF3InSolutionLocalLoadgroupRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device["Failsafe"].IsFalsy())
            {
                return;
            }
            if (device["FailsafeType"] as string == "ProfiSafe") 
            {
                return;
            }

            // Without a load-group fact for this device there is nothing to count, so the check
            // ends quietly.
            var fact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);

            if (fact == null)
            {
                return;
            }

            foreach (var group in fact.LoadGroupsSolutionLocal)
            {
                if (group.Modules.Count(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdF3")) > 1)
                {
                    // One violation is enough: the device and its graph are retracted from the
                    // fact locator and the remaining groups are not examined.
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }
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
