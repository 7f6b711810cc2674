/*
 * CpuSafeKinematicsRule yields this when safe kinematics is enabled on a plugged, capable CPU but
 * the accessories are absent. It keeps the device both as AssociatedObject and as a typed Device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results
{
    internal class CpuHasSafeKinematicsAccessoryMissingResult : IResult
    {
        public CpuHasSafeKinematicsAccessoryMissingResult(IMotionControlDevice device)
        {
            AssociatedObject = device;
            Device = device;
        }

        public IBusinessObject AssociatedObject { get; }
        public IMotionControlDevice Device { get; }
    }
}
