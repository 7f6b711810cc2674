/*
 * Reports an error when a load group of an ET200_SP device mixes TechnologyModuleServoDrive
 * modules with modules of other groups. Load groups come from the ILoadGroupsEt200SpFact for the
 * device, so that fact must already be in the FactLocator or First throws. Each time Then runs, a
 * RulePassedFact for this rule is inserted into the FactLocator.
 */
using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool;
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
    public class TechnologyModuleServoDriveLoadGroupRule : BaseDeviceRuleEt200Sp
    {
        public TechnologyModuleServoDriveLoadGroupRule()
        {
            RuleType = RuleTypes.Error;
        }


        public override void Then()
        {
            base.Then();

            // The passed fact is inserted after base.Then finishes.
            FactLocator.Insert(new RulePassedFact<TechnologyModuleServoDriveLoadGroupRule>(), this);
        }


        /// <summary>
        /// Returns early, before any load group fact is resolved, when no servo drive module is
        /// plugged in the device's racks.
        /// </summary>
        protected override void OnDeviceSelected(Device device)
        {
            // Check if there is a ServoDrive plugged
            if (!IsAnyServoDrivePlugged(device)) return;

            // get the load groups calculated by Load Group Building
            var loadGroups = GetLoadGroups(device);

            // go through the load groups containing a servo drive
            var mixedLoadGroups = loadGroups.Where(group => group.Modules.Any(IsMemberOfServoDriveGroup));

            foreach (var mixedlg in mixedLoadGroups)
            {

                // A group made only of servo drive modules is valid: for example, [Servo, Servo]
                // is skipped and [Servo, DI] goes on.
                if (mixedlg.Modules.All(IsMemberOfServoDriveGroup)) continue;

                // take the module that's not supposed to be in the loadgroup.
                var module = mixedlg.Modules.Last(module => !IsMemberOfServoDriveGroup(module));

                // The violation names the last non-servo module in the group, and the return that
                // follows keeps it to one violation per device even when several groups are mixed.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[]
                    {
                        module
                    }
                });

                // Always only violate once per device!
                return;

            }
        }

        private IEnumerable<LoadGroupAccessory> GetLoadGroups(Device device)
        {
            // First throws when no load group fact matches this device; ToList materializes the
            // groups.
            return FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                .First(fac => fac.Device == device)
                .LoadGroupsElectronicModules
                .ToList();
        }

        private bool IsMemberOfServoDriveGroup(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.TechnologyModuleServoDrive);
        }

        private bool IsAnyServoDrivePlugged(Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph).Any(IsMemberOfServoDriveGroup);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
