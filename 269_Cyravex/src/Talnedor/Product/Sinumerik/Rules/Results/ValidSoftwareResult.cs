/*
 * Generic result holding a device and the software Mlfbs that ValidSoftwareEnforcer removes from
 * it. The device is kept as TDevice so the enforcer gets device-specific members without casting.
 */
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class ValidSoftwareResult<TDevice> : BaseResult where TDevice : ISinumerikDevice
{
    public ValidSoftwareResult(TDevice device, IEnumerable<string> mlfbs)
        :base(device)
    {
        Device = device;
        Mlfbs = mlfbs;
    }

    public TDevice Device { get; set; }
    public IEnumerable<string> Mlfbs { get; set; }

}
