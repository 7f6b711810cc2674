// Result carrier of the Sinumerik rules (missing from the first commit): a device needs integrated-safety axis software.
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class IntegratedSafetyAxisResult : BaseResult
{
    public IntegratedSafetyAxisResult(ISinumerikDevice device)
        : base(device)
    {
        Device = device;
    }

    public ISinumerikDevice Device { get; }
}
