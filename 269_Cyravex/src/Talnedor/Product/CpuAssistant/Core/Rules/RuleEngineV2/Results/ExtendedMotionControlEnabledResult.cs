/*
 * ExtendedMotionControlEnabledRule yields this when extended motion control is active. The same
 * device fills both AssociatedObject and the typed Device property.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

internal sealed class ExtendedMotionControlEnabledResult : IResult
{
    public ExtendedMotionControlEnabledResult(IMotionControlDevice device)
    {
        AssociatedObject = device;
        Device = device;
    }

    public IBusinessObject AssociatedObject { get; }
    public IMotionControlDevice Device { get; }
}
