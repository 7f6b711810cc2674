/*
 * Raises an error on an ET200SP device that has more than two modules of the Et200SpCp article
 * group plugged into its racks. The count comes from SolutionProductHelper, and on a violation the
 * device and its graph are retracted from the fact locator.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class CpMaximumCountRule : BaseDeviceRuleEt200Sp
    {
        public CpMaximumCountRule()
        {
            RuleType = "Error";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device deviceART = GetDevice(deviceGraph);
            var cpCount = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(deviceART, "Et200SpCp", deviceGraph, ProductService).Count();
            // Up to two CPs pass; a third plugged CP triggers the violation.
            if (cpCount <= 2)
            {
                return;
            }

            RuleConstraintViolation violation = new RuleConstraintViolation();
            violation.Object = deviceART;
            violation.Rule = this;
            ConstraintViolations.Add(violation);
            FactLocator.Retract(deviceART);
            FactLocator.Retract(deviceGraph);
        }
    }
}
