/*
 * Internal fact that holds a single device, fixed at construction and exposed read-only.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;

internal class MrpDeviceHasNoRingFact(Device device) : IFact
{
    public Device Device { get; } = device;
}
