/*
 * Internal fact that holds a single device, set once through the primary constructor.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;

internal class MrpDeviceHasMultipleRingsFact(Device device) : IFact
{
    public Device Device { get; } = device;
}
