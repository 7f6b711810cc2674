/*
 * Reports an error for an S7-400 device when the CPU lookup from SolutionProductHelper yields two
 * or more entries and the current module count exceeds the total available slots. The limit comes
 * from CalculateMaxModuleCountAllCpu on the S7-400 calculation service. The current count is read
 * as Limits.ModuleCount.Current and parsed as an invariant integer, and an unparseable value ends
 * the check. On excess, the violation carries the limit and the device and graph are retracted
 * from the FactLocator.
 */
using Cyravex.SelectionTool.Business.Calculation.Controller;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
    public class MaxModuleCountMultiCpuErrorRule : BaseDeviceRuleS7400
    {
        public MaxModuleCountMultiCpuErrorRule()
        {
            RuleType = "Error";
        }

        #region Overrides of BaseDeviceRuleS7400

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // bei Single-CPU System wird das nicht berücksichtigt, dafür gibt es eigene Regel:
            var pluggedModulesInRacksByArticleGroups = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, new List<string>{"Cpu"}, deviceGraph, ProductService, false).ToList();
            if (pluggedModulesInRacksByArticleGroups.Count >=2)
            {
                // berechne mögliche Steckplätze (bei 2 CPUs)
                var nbrAvailableModuleSlots = ((CalculationServiceS7400)CalculationService).CalculateMaxModuleCountAllCpu(device, deviceGraph);

                if (!int.TryParse(CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph).ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out int modulesAdded)) return;

                // Equality passes: 40 slots with 40 modules adds nothing, while 41 modules adds a
                // violation.
                if (modulesAdded <= nbrAvailableModuleSlots) return;
                
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { nbrAvailableModuleSlots }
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
