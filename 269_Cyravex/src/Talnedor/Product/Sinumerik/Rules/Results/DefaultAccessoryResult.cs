// Result carrier of the Sinumerik rules (missing from the first commit): the default CNC accessory a device should carry;
// DefaultAccessoryEnforcer puts it onto the device in place of the one there.
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class DefaultAccessoryResult<TDevice> : BaseResult where TDevice : ISinumerikDevice
{
    public DefaultAccessoryResult(TDevice device, string mlfb)
        : base(device)
    {
        Device = device;
        Mlfb = mlfb;
    }

    public TDevice Device { get; }

    public string Mlfb { get; }
}
