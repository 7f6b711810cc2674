/*
 * HasKinematicsRule yields this when the device has kinematics. Amount is read once in the
 * constructor, so it holds the count as it was when the result was created.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

internal sealed class HasKinematicsResult : IResult
{
    public HasKinematicsResult(IMotionControlDevice device)
    {
        AssociatedObject = device;
        Device = device;
        Amount = device.NumberOfKinematics();
    }

    public int Amount { get; }
    public IBusinessObject AssociatedObject { get; }
    public IMotionControlDevice Device { get; }
}
