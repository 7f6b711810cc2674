using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
 /// <summary>
    /// This rule ensures that a failsafe level on a power module module is
    /// connected to a failsafe digital output module
    /// </summary>
    [SlotDependency]
    public class FailsafeLevelOnlySil2Rule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public FailsafeLevelOnlySil2Rule()
            {
                RuleType = "Info";
            }

            /// <summary>
            /// Collects failsafe power modules, then reports the first one whose load group also
            /// holds a non-failsafe digital output module. One violation per device at most,
            /// because the loop returns after the first hit.
            /// </summary>
            protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // Get all pluggedModules with failsafe shutdown level
            var moduleInFailsave = device.GetPluggedModulesInRacksByArticleGroups(new[] {"PowermoduleElectronic"}, deviceGraph, ProductService, true)
                .Where(module => ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool());

            // Get all load groups
            var loadGroups = FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                .First(fac => fac.Device == device)
                .LoadGroupsElectronicModules.ToList();

            // Iterate over all failsafe power modules
            foreach (var failsafePowerModule in moduleInFailsave)
            {
                // Find load group, containing the failsafe power module
                var loadGroup = loadGroups.FirstOrDefault(lg => lg.Modules.Contains(failsafePowerModule));
                // A failsafe power module outside every electronic load group is skipped rather
                // than reported.
                if (loadGroup == null)
                    continue;

                // Check if there is a digital output module that is not failsafe
                if (loadGroup.Modules.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "DigitalOutput")
                                                 && !ProductService.GetArticlePropertyValue(mod.Mlfb, "IsFailsafe")
                                                     .AsBool()))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] {failsafePowerModule}
                    });
                    // Stops after the first offending power module, so further failsafe power
                    // modules in other load groups are not reported in the same pass.
                    return;
                }
            }
        }

        public override bool When()
        {
            // Runs only after OneBaseUnitPerModuleRule has inserted its passed fact, since load
            // groups are only meaningful once each module has its base unit.
            if (FactLocator.Resolve<IRulePassedFact<OneBaseUnitPerModuleRule>>(this).FirstOrDefault() == null)
                return false;
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
