/*
 * CpuSafeKinematicsRule yields this when safe kinematics accessories are present but enabled safe
 * kinematics, a plugged CPU or a capable CPU is missing.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results
{
    internal class CpuHasSafeKinematicsAccessoryResult : IResult
    {
        public CpuHasSafeKinematicsAccessoryResult(IMotionControlDevice device)
        {
            AssociatedObject = device;
            Device = device;
        }

        public IBusinessObject AssociatedObject { get; }
        public IMotionControlDevice Device { get; }
    }
}
