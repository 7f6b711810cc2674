/*
 * Warns about motion-control devices whose CPU load is critical while MotionEnabled is truthy and
 * Failsafe is falsy, and reports the motion control share of the load. When queues every
 * motion-control device the helper finds in the solution graph. Then creates one load calculator
 * for each queued device and records a violation or a conformity for each one. Once all devices
 * are handled, the rule marks itself done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
    internal class CpuDisabledViaMotionPropertiesRule : BaseRule
    {
        private readonly ICpuLoadCalculatorFactory _calculatorFactory;
        private readonly CpuAssistantHelper _helper;

        public CpuDisabledViaMotionPropertiesRule(ICpuLoadCalculatorFactory calculatorFactory)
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

                // Failsafe must be falsy here. Devices with both properties truthy are judged by
                // the combined rule, and devices with MotionEnabled falsy by the failsafe rule.
                if (CpuLoadStatus.CriticalLoadExceeded == calculator.LoadStatus() && motionEnabled.IsTruthy() && failsafeActive.IsFalsy())
                {

                    // The share is rounded to a whole number before it is converted for display;
                    // for example, 63.7 becomes 64.
                    var motionControlLoadPercentage = calculator.MotionControlLoadPercentage().Round(0).AsDisplayValue();
                    var loadLimitExceeded = calculator.LoadLimitExceeded.Round(0).AsDisplayValue();

                    // InvolvedObjects holds the exceeded limit first and the motion share second,
                    // built with a collection expression.
                    var violation = new RuleConstraintViolation
                        { 
                            Object = device, 
                            Rule = this, 
                            InvolvedObjects = [loadLimitExceeded, motionControlLoadPercentage] 
                        };

                    ConstraintViolations.Add(violation);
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

            // Every motion-control device becomes a constraint whether or not its load is
            // critical; Then decides the outcome.
            foreach (var device in _helper.GetMotionControlDevices(SolutionGraph))
            {
                WhenResults.Add(new RuleConstraint(device, this));
            }

            return true;
        }
    }
}
