/*
 * Warning rule that runs after AllAutoRulesCompletedRule is done. It reports one violation for
 * each power-supply device on which both CurrentDistributionCount and SelectivityRequiredCount are
 * set, passing the two values as strings for the message.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies
{
    public class SelectivityModulesNotReasonableRule : BaseDeviceRule
    {
        public SelectivityModulesNotReasonableRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            string? currentDistributionCount = device.GetProperty("CurrentDistributionCount")?.ToString();
            string? selectivityRequiredCount = device.GetProperty("SelectivityRequiredCount")?.ToString();

            // If either value is missing or empty there is no warning; the two values are never
            // compared with each other.
            if (string.IsNullOrEmpty(currentDistributionCount) || string.IsNullOrEmpty(selectivityRequiredCount))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { currentDistributionCount, selectivityRequiredCount } });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            // The marker is set on every call that passes both gates, before the devices are
            // iterated.
            MarkAsDone<SelectivityModulesNotReasonableRule>();
            return IterateDevices(d => DeviceTypes.PowerSupplies.GetAll().Contains(d.DeviceTypeId));
        }
    }
}
