/*
 * Immutable value naming one device property key and the value for it, together with the device
 * and its graph.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.ValueObjects;

internal class UpdateMotionControlProperty : BaseObject
{
    public UpdateMotionControlProperty(string key, object value, Device device, ISolutionGraph deviceGraph)
        : base(device, deviceGraph)
    {
        Key = key;
        Value = value;
    }

    public string Key { get; }

    public object Value { get; }
}
