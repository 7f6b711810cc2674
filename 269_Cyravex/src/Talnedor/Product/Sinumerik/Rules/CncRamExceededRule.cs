// Sinumerik rule (missing from the first commit): the CNC RAM configured for a device. Above the largest extension
// its controller takes it exceeds the maximum; above the extension licences ordered it exceeds the basic scope, and the
// rectifier adds the missing extension licences.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class CncRamExceededRule : IRule<ISinumerikDevice>
{
    public IEnumerable<IResult> Execute(ISinumerikDevice input)
    {
        var configured = input.GetConfiguredCncRam();
        if (configured > input.GetMaxExtensionCncRam())
        {
            yield return new MaximumExceededResult(input, ConfigurationLimits.CncRam);
        }
        else if (configured > input.GetAdditionalCncRam())
        {
            yield return new BasicScopeExceededResult(input, ConfigurationLimits.CncRam);
        }
    }
}
