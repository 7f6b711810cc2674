/*
 * Warns about motion-control devices whose CPU load is in the critical range while MotionEnabled
 * is falsy. When queues one constraint for each motion-control device that the helper finds in the
 * solution graph. Then builds a load calculator for each queued device and records exactly one
 * outcome for it, either a violation or a conformity. The sibling rules in this folder handle the
 * cases where MotionEnabled is truthy.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
    internal class CpuDisabledViaFailsafePropertiesRule : BaseRule
    {
        private readonly ICpuLoadCalculatorFactory _calculatorFactory;
        private readonly CpuAssistantHelper _helper;

        public CpuDisabledViaFailsafePropertiesRule(ICpuLoadCalculatorFactory calculatorFactory)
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

                // Only the load status and MotionEnabled are checked here; the Failsafe property
                // is not read, so any Failsafe value qualifies.
                if (CpuLoadStatus.CriticalLoadExceeded == calculator.LoadStatus() && motionEnabled.IsFalsy())
                {
                    // Both values are rounded to whole numbers for display. InvolvedObjects lists
                    // the failsafe share first and the exceeded limit second, which is the reverse
                    // of the other two rules.
                    var failSafePercentage = calculator.FailsafeLoadPercentage().Round(0).AsDisplayValue();
                    var loadLimitExceeded = calculator.LoadLimitExceeded.Round(0).AsDisplayValue();
                    ConstraintViolations.Add(new RuleConstraintViolation
                        { Object = device, Rule = this, InvolvedObjects = new object[] { failSafePercentage, loadLimitExceeded}});
                }
                else
                {
                    var conformity = new RuleConformity { Object = device, Rule = this };
                    Conformities.Add(conformity);
                }
            }

            MarkAsDone<CpuDisabledViaMotionPropertiesRule>();
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // When returns true even if no device is found, which leaves Then with nothing to
            // evaluate.
            foreach (var device in _helper.GetMotionControlDevices(SolutionGraph))
            {
                WhenResults.Add(new RuleConstraint(device, this));
            }

            return true;
        }
    }
}
