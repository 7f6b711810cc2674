/*
 * Reports an error on an ET200_SP_HA device whose rack starts its periphery area with a base unit
 * that is not an infeed. When() requires AllAutoRulesCompletedRule to be done first.
 * OnDeviceSelected takes, per rack, the first periphery module slot and the first base unit among
 * that slot's articles. Racks lacking either are skipped, and each offending rack adds its own
 * violation.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class FirstBaseUnitWithInfeedRule : BaseDeviceRuleEt200SpHa
    {
        public FirstBaseUnitWithInfeedRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            // Despite its name, the loop variable visits every rack, not only the first.
            foreach (var firstRack in device.GetArticlesUnplugged<Rack>(SolutionGraph))
            {
                var firstSotAfterIm = firstRack.GetSlots(SolutionGraph, Et200SpHaHelper.IsPeripheryModuleSlot).FirstOrDefault();

                if (firstSotAfterIm is null)
                {
                    continue;
                }

                var baseUnit = GetBaseUnit(firstSotAfterIm);
                if (baseUnit is null ||
                    IsInfeed(baseUnit))
                {
                    continue;
                }

                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        public override bool When()
        {
            return base.When() && this.IsDone<AllAutoRulesCompletedRule>() && IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
        }

        private Article GetBaseUnit(Slot firstSotAfterIm)
        {
            return firstSotAfterIm.GetArticlesAll(SolutionGraph, false).FirstOrDefault(IsBaseUnit);
        }
    }
}
