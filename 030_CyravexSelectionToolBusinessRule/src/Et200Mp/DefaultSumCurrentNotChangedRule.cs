/*
 * Raises an acknowledgeable info when an ET200_MP device has ordered DigitalOutput modules and
 * none of them has a SumCurrent set to something other than its default. A module's default is its
 * DigitalOutputCount times its DigitalOutputCurrent, divided by 2.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class DefaultSumCurrentNotChangedRule : BaseDeviceRuleEt200Mp, IAcknowledgeableRule
    {
        public DefaultSumCurrentNotChangedRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var changed = false;
            var hadDigitalOutputModules = false;
            var device = GetDevice(deviceGraph);
            var modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput"));

            foreach (var module in modules)
            {
                hadDigitalOutputModules = true;
                var countArticleProperty = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
                var currentArticleProperty = ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCurrent");
                // Example: a module with a count of 16 and a current of 0.5 A gives 8 A, which is
                // halved to a default of 4 A.
                var defaultSumCurrent = countArticleProperty * currentArticleProperty;
                defaultSumCurrent /= ValueWithUnit.Create("2", Unit.Number);

                // SumCurrent is read in the default's unit, and a null result counts as unchanged.
                // A single module whose value differs from its default marks the device as
                // changed, and that suppresses the info for the whole device.
                var sumCurrent = ValueWithUnit.Create(module["SumCurrent"] as string, defaultSumCurrent.Unit);
                if (!sumCurrent.IsNull && sumCurrent != defaultSumCurrent)
                {
                    changed = true;
                }
            }

            if (!changed && hadDigitalOutputModules)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
