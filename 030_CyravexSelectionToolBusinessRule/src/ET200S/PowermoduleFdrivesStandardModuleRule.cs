/*
 * Reports an error on a failsafe ET200S device when a motor-starter load group is fed by a
 * "PowermodulePmdFprofisafe" power module yet contains a motor starter whose "IsFailsafe" property
 * is false. Load groups come from the ILoadGroupsEt200SFact for the device; First requires such a
 * fact and throws InvalidOperationException otherwise. The first offending group adds one
 * violation and ends the check.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using System.Linq;


namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class PowermoduleFdrivesStandardModuleRule: BaseDeviceRuleEt200S
    {
        public PowermoduleFdrivesStandardModuleRule()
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

            var allLoadGroups = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).First(fac => fac.Device == device).LoadGroupsMotorStarter;

            foreach (var group in allLoadGroups)
            {
                // A group is examined only when it holds a PmdFprofisafe module and that module is
                // also its supplying module.
                if (!group.Modules.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdFprofisafe")))
                {
                    continue;
                }

                var pm = group.ModuleWithSupply;
                if (!ProductService.IsMemberOfArticleGroup(pm.Mlfb, "PowermodulePmdFprofisafe"))
                {
                    continue;
                }

                // The supplying module and brake controls are excluded; any remaining motor
                // starter not flagged as failsafe is enough.
                if (group.Modules
                    .Where(mod => mod != pm && !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "BrakeControl"))
                    .Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "MotorStarter") && !ProductService.GetArticlePropertyValue(mod.Mlfb, "IsFailsafe").AsBool()))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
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
