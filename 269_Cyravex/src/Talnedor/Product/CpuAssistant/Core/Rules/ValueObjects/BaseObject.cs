/*
 * Base for rule value objects that carry a device together with the solution graph it belongs to.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.ValueObjects;

internal abstract class BaseObject
{
    protected BaseObject(Device device, ISolutionGraph deviceGraph)
    {
        Device = device;
        DeviceGraph = deviceGraph;
    }

    public Device Device { get; }

    public ISolutionGraph DeviceGraph { get; }
}
