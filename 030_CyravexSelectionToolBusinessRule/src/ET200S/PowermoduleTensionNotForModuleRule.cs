/*
 * Reports an error for each electronic module in an ET200_S device that the supplying module of
 * its load group does not allow, as decided by Helper.ModuleIsAllowedForPowerModule. Load groups
 * are computed by CalculationServiceEt200S, and each module is matched to the first group whose
 * Modules contain it. Unlike the stop-at-first rules, every rejected module gets its own
 * violation, and the device and graph are retracted for each.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class PowermoduleTensionNotForModuleRule : BaseDeviceRuleEt200S
    {
        public PowermoduleTensionNotForModuleRule() => RuleType = "Error";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }
            var ems = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "ElectronicModule", deviceGraph, ProductService).ToList();
            var loadGroups = CalculationServiceEt200S.GetLoadGroups(device, deviceGraph, ProductService).ToList();
            if (!ems.Any())
            {
                return;
            }
            foreach (Module module in ems)
            {
                // A module is matched by membership in the group's Modules collection, and only
                // the first such group counts.
                var lg = loadGroups.FirstOrDefault(group => group.Modules.Contains(module));
                // A module in no load group, or in a group without a supplying module, is skipped
                // rather than flagged.
                if(lg == null)
                {
                    continue;
                }
                var moduleToCheck = lg.ModuleWithSupply;
                if (null == moduleToCheck)
                {
                    continue;
                }
                // The test is given the module's Mlfb together with the whole supplying module.
                bool voltageIsForDevice = Helper.ModuleIsAllowedForPowerModule(module.Mlfb, moduleToCheck, ProductService);

                if (!voltageIsForDevice)
                {
                    // There is no return here, so later modules are still checked and one device
                    // can collect several violations.
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { module } });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                }
            }
        }

        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
