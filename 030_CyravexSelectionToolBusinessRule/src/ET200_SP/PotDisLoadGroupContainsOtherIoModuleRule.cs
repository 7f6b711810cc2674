/*
 * Checks every load group listed under potential distributors for an ET200_SP device and raises an
 * error for each group that contains IO modules. The groups come from the ILoadGroupsEt200SpFact
 * registered for the device, so that fact must exist before this rule selects the device.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Calculation;
    using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

    public class PotDisLoadGroupContainsOtherIoModuleRule : BaseDeviceRuleEt200Sp
    {
        public PotDisLoadGroupContainsOtherIoModuleRule()
        {
            this.RuleType = "Error";
        }

        private void AddConstraintViolation(Device device, LoadGroupAccessory potDisLoadGroup, List<Module> violatingModules)
        {
            // The violation's object is the group's first module. InvolvedObjects holds one
            // element, which is the list of offending modules itself.
            this.ConstraintViolations.Add(new()
            {
                Parent = device,
                Object = potDisLoadGroup.Modules.First(),
                Rule = this,
                InvolvedObjects = [violatingModules]
            });
        }

        private IEnumerable<LoadGroupAccessory> GetPotDisLoadGroups(Device device)
        {
            // First throws when no fact matches the device, and ToList fixes the set of groups at
            // this point.
            return this.FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                       .First(fac => fac.Device == device)
                       .LoadGroupsPotentialDistributors.ToList();
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(Device device)
        {
            var potDisLoadGroups = this.GetPotDisLoadGroups(device);
            foreach (var potDisLoadGroup in potDisLoadGroups)
            {
                var otherIoModules = potDisLoadGroup.Modules
                                                    .Where(module => Et200SpHelper.IsIoModule(this.ProductService,
                                                                module.Mlfb))
                                                    .ToList();
                if (otherIoModules.Any())
                {
                    this.AddConstraintViolation(device, potDisLoadGroup, otherIoModules);
                    continue;
                }

                // A conformity is added for each clean group. A device with three clean groups
                // therefore gets three conformities that all name the device.
                this.Conformities.Add(new()
                                      {
                                          Object = device,
                                          Rule = this
                                      });
            }
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The result of IterateDevices is not used. Whenever the base conditions hold, the
            // rule marks itself done and returns true.
            this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            this.MarkAsDone<PotDisLoadGroupContainsOtherIoModuleRule>();
            return true;
        }
    }
}
