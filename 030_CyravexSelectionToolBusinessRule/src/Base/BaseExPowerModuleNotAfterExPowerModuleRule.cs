/*
 * Error rule that flags devices with Ex modules where an Ex power module is plugged directly after
 * another Ex power module; all offending modules are collected, reported in one violation, and the
 * device is retracted from FactLocator.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public class BaseExPowerModuleNotAfterExPowerModuleRule : PureBaseDeviceRule
    {
        public BaseExPowerModuleNotAfterExPowerModuleRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(Device device)
        {
            var helper = new ExModulesHelper(SolutionGraph, ProductService);

            if (!helper.HasExModules(device)) return;

            var ruleViolatingArticles = RuleViolatingArticles(device, helper);

            if (!ruleViolatingArticles.Any()) return;

            // The whole list becomes one involved object, not one object per module.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { ruleViolatingArticles }
            });
            FactLocator.Retract(device);
        }

        private IReadOnlyList<Module> RuleViolatingArticles(Device device, ExModulesHelper helper)
        {
            // Only the later module of each adjacent pair is listed; for a module without a
            // predecessor slot, the null-conditional passes null to IsExPowerModule instead of
            // calling PluggedModule.
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                         .Where(helper.IsExPowerModule)
                         .Where(module => helper.IsExPowerModule(module.GetSlotIncoming(SolutionGraph).GetPredecessorSlot(SolutionGraph)?.PluggedModule(SolutionGraph)))
                         .ToList();
        }
    }
}
