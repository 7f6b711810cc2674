/*
 * Keeps a device's safe-kinematics additional runtime in line with whether safe kinematics is
 * enabled. When safe kinematics is disabled, the runtime is cleared; when it is enabled but unset,
 * the default is filled in. When passes a failsafe-active filter to IterateDevices, and
 * OnDeviceSelected makes the change through a load calculator created for the device.
 */
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralInitial
{
    public sealed class ResetSafeKinematicsRuntimeAutoRule : BaseDeviceRule
    {
        private readonly ICpuLoadCalculatorFactory _loadCalculatorFactory;

        public ResetSafeKinematicsRuntimeAutoRule(ICpuLoadCalculatorFactory loadCalculatorFactory)
        {
            _loadCalculatorFactory = loadCalculatorFactory;
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // If the graph yields no device, there is nothing to adjust.
            if (device == null)
            {
                return;
            }

            ICpuLoadCalculator calculator = _loadCalculatorFactory.CreateLoadCalculator(device, SolutionGraph);
            if (!calculator.SafeKinematicsEnabled)
            {
                // The unset state is a null value in milliseconds, not zero.
                calculator.SafeKinematicsAdditionalRuntime = ValueWithUnit.CreateNull(Unit.MilliSecond);
            }
            else
            {
                // An existing value is kept, so a runtime that is already set is not overwritten
                // by the default.
                if (!calculator.SafeKinematicsAdditionalRuntime.IsNull)
                {
                    return;
                    
                }
                ValueWithUnit defaultFailsafeCycleTime = calculator.SafeKinematicsDefaultAdditionalRuntime;
                // The default is converted to milliseconds, matching the unit used when the value
                // is cleared.
                calculator.SafeKinematicsAdditionalRuntime = defaultFailsafeCycleTime.AsUnit(Unit.MilliSecond);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            var helper = new CpuAssistantHelper();

            // The rule is marked done before iterating, so it counts as done even when no device
            // passes the filter.
            MarkAsDone<ResetSafeKinematicsRuntimeAutoRule>();
            return IterateDevices(device => helper.IsFailsafeActive(device));
        }
    }
}
