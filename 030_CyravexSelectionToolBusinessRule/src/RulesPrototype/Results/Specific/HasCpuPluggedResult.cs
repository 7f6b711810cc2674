/*
 * Result that hands a device to BaseResult and reads it back, typed as TDevice, through Device.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

internal class HasCpuPluggedResult<TDevice> : BaseResult
    where TDevice : IBusinessObject
{
    /// <summary>
    /// The cast throws InvalidCastException if AssociatedObject is not a TDevice.
    /// </summary>
    public TDevice Device => (TDevice)this.AssociatedObject;

    public HasCpuPluggedResult(TDevice device) : base(device)
    {
    }
}
