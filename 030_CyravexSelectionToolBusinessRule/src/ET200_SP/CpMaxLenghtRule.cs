/*
 * Reports CPU modules on ET200SP racks once the summed width of the CPUs in that rack exceeds one
 * metre. For every rack, OnDeviceSelected adds up the Width property of each plugged module in the
 * Cpu article group. Every CPU from the point where the running sum passes MaxTotalWidth gets its
 * own violation, and the device and graph are retracted. After all racks, a RulePassedFact is
 * inserted whether or not a violation occurred.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class CpMaxLenghtRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// Limit compared against the running CPU width total of each rack.
        /// </summary>
        private static readonly ValueWithUnit MaxTotalWidth = ValueWithUnit.Create(1, Unit.Meter);
        public CpMaxLenghtRule()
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
            Device device = GetDevice(deviceGraph);
            foreach (Rack rack in deviceGraph.GetRacks(device))
            {
                // The total is reset per rack, so widths never add up across racks. For example,
                // CPUs of 0.6 m and 0.5 m in one rack reach 1.1 m and the second is reported,
                // while the same modules in two racks are not.
                var totalWidth = ValueWithUnit.CreateNull(Unit.Meter);
                foreach (Slot slot in deviceGraph.GetSlots(rack))
                {
                    Module module = deviceGraph.GetModule(slot);
                    if (null == module)
                    {
                        continue;
                    }

                    if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                    {
                        continue;
                    }

                    IBaseProductService baseProductService = ProductService;
                    var widthValue = baseProductService.GetPropertyValueById(module.Mlfb, "Width", false);
                    totalWidth += widthValue;
                    if (!(totalWidth > MaxTotalWidth))
                    {
                        continue;
                    }

                    RuleConstraintViolation violation = new RuleConstraintViolation();
                    violation.Object = module;
                    violation.Rule = this;
                    ConstraintViolations.Add(violation);
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                }
            }

            FactLocator.Insert(new RulePassedFact<CpMaxLenghtRule>(), this);
        }
    }
}
