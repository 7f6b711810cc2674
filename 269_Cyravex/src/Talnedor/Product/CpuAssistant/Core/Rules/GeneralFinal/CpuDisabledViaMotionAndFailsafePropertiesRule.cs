/*
 * Warns about motion-control devices whose CPU load is critical while both MotionEnabled and
 * Failsafe are truthy, and reports their combined load. When queues a constraint for every
 * motion-control device the helper finds. Then creates a load calculator for each queued device
 * and tests the load status and both properties. Each device gets either a violation or a
 * conformity, never both, and the rule marks itself done after the loop.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
    internal class CpuDisabledViaMotionAndFailsafePropertiesRule : BaseRule
    {
        private readonly ICpuLoadCalculatorFactory _calculatorFactory;
        private readonly CpuAssistantHelper _helper;

        public CpuDisabledViaMotionAndFailsafePropertiesRule(ICpuLoadCalculatorFactory calculatorFactory)
        {
            _calculatorFactory = calculatorFactory;
            _helper = new CpuAssistantHelper();
            RuleType = "Warning";
        }

        public override void Then()
        {
            base.Then();
            var devices = GetWhenResultObjects<Device>();

            foreach (var device in devices)
            {
                ICpuLoadCalculator calculator = _calculatorFactory.CreateLoadCalculator(device, SolutionGraph);
                var motionEnabled = device.GetProperty("MotionEnabled");
                var failsafeActive = device.GetProperty("Failsafe");

                // Both properties must be truthy. Cases where MotionEnabled is falsy or Failsafe
                // is falsy are left to the sibling rules in this folder.
                if (CpuLoadStatus.CriticalLoadExceeded == calculator.LoadStatus() && motionEnabled.IsTruthy() && failsafeActive.IsTruthy())
                {
                    var motionControlLoadPercentage = calculator.MotionControlLoadPercentage();
                    var failsafeLoadPercentage = calculator.FailsafeLoadPercentage();
                    var communicationLoadPercentage = calculator.CommunicationLoadPercentage();

                    // The three shares are summed before one rounding, so the total can differ
                    // from the sum of rounded shares. For example, 40.4 + 35.4 + 20.4 = 96.2 gives
                    // 96, while rounding each share first would give 95. Unlike the limit, the
                    // total stays an int rather than a display value.
                    var totalLoadPercentage = (motionControlLoadPercentage + failsafeLoadPercentage + communicationLoadPercentage).Round(0).AsInt();

                    var loadLimitExceeded = calculator.LoadLimitExceeded.Round(0).AsDisplayValue();
 
                    // InvolvedObjects holds the exceeded limit first and the total second.
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { loadLimitExceeded, totalLoadPercentage }
                    });
                }
                else
                {
                    var conformity = new RuleConformity { Object = device, Rule = this };
                    Conformities.Add(conformity);
                }
            }

            MarkAsDone<CpuDisabledViaMotionAndFailsafePropertiesRule>();
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // Every motion-control device becomes a constraint, whatever its load; the filtering
            // by load and properties happens in Then.
            foreach (var device in _helper.GetMotionControlDevices(SolutionGraph))
            {
                WhenResults.Add(new RuleConstraint(device, this));
            }

            return true;
        }
    }
}
