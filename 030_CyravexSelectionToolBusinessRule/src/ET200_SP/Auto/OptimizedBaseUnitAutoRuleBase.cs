/*
 * Base class for base-unit optimization rules on ET200_SP devices. It queues a device in
 * WhenResults when its optimization value matches OptimizePropertyValue, or matches
 * unconditionally when that value is null. Then hands each queued device to the subclass's Apply
 * through one shared BaseUnitOptimizer.
 */
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.Helper;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public abstract class OptimizedBaseUnitAutoRuleBase : BaseDeviceAutoRule
    {
        protected abstract bool Apply(BaseUnitOptimizer optimizer, Device device, ISolutionGraph solutionGraph);

        protected virtual string OptimizePropertyValue
        {
            get { return "TwoSlot"; }
        }

        /// <summary>
        /// Returns "OneSlot" for every device, so the default "TwoSlot" never matches, while a
        /// subclass returning "OneSlot" or null matches every device.
        /// </summary>
        protected static string GetOptimizationPropertyValue(Device device)
        {
            return "OneSlot";
        }

        protected override void OnDeviceSelected(Device device)
        {
            var deviceOption = GetOptimizationPropertyValue(device);
            if (OptimizePropertyValue == null || deviceOption == OptimizePropertyValue)
            {
                WhenResults.Add(new RuleConstraint
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        public override void Then()
        {
            var optimizer = new BaseUnitOptimizer(ProductService);
            foreach (var device in GetWhenResultObjects<Device>())
            {
                // Only devices whose Apply reports a change are passed to
                // UpdateDeviceGraphForOtherRules.
                if (Apply(optimizer, device, SolutionGraph))
                {
                    UpdateDeviceGraphForOtherRules(device);
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
