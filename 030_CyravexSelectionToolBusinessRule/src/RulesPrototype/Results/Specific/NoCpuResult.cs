/*
 * Result that hands an S7-1500 drive controller device to BaseResult and exposes it again, typed,
 * through Device.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController;

internal class NoCpuResult<TDevice> : BaseResult
    where TDevice : IS71500DriveControllerDevice
{
    public NoCpuResult(TDevice device) : base(device)
    {
    }

    public TDevice Device => (TDevice)this.AssociatedObject;
}
