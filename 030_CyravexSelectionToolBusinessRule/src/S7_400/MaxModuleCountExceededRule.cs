/*
 * Reports an error for an S7-400 device when the current module count exceeds the calculated
 * maximum, but only when the CPU lookup from SolutionProductHelper yields exactly one entry. Both
 * limits come from CalculationService as Limits.ModuleCount.Max and Limits.ModuleCount.Current.
 * Each is turned into text and parsed as an invariant integer, and a failed parse or a maximum of
 * zero ends the check silently. On excess, the violation carries the maximum and the device and
 * graph are retracted from the FactLocator.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
    public class MaxModuleCountExceededRule : BaseDeviceRuleS7400
    {
        public MaxModuleCountExceededRule()
        {
            RuleType = "Error";
        }

        #region Overrides of BaseDeviceRuleS7400

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // bei Multi-CPU System wird das nicht berücksichtigt, dafür gibt es eigene Regel:
            var pluggedModulesInRacksByArticleGroups = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, new List<string>{"Cpu"}, deviceGraph, ProductService, false).ToList();
            if (pluggedModulesInRacksByArticleGroups.Count == 1)
            {
                if (!int.TryParse(CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Max", device, deviceGraph).ToString(),
                        NumberStyles.Any, CultureInfo.InvariantCulture, out int nbrOfModules)) return;
                if (nbrOfModules == 0) return;
            
                if (!int.TryParse(CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph).ToString(),
                        NumberStyles.Any, CultureInfo.InvariantCulture, out int modulesAdded)) return;

                // Example: a maximum of 32 with 33 modules added fails here, while 32 modules pass
                // because equality is allowed.
                if (modulesAdded <= nbrOfModules) return;
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { nbrOfModules }
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }
        
        /// <inheritdoc />
        public override bool When()
        {
            return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }
        #endregion
    }
}
