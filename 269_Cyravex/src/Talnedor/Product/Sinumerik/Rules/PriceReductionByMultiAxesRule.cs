// Sinumerik rule (missing from the first commit): when the separate axes, positioning-axes and channel licences of a
// SINUMERIK ONE cost more than the multiple-axes package, the package is proposed in their place.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class PriceReductionByMultiAxesRule : IRule<ISinumerikOneDevice>
{
    public IEnumerable<IResult> Execute(ISinumerikOneDevice input)
    {
        var info = input.GetMultiAxesSoftwareInfo();
        if (info is null)
        {
            yield break;
        }

        var package = info.MultipleAxesAndSpindleSoftware;
        var separate = new[] { info.AxesAndSpindleSoftware, info.PosAxesSoftware, info.ChannelSoftware };
        if (string.IsNullOrEmpty(package.Mlfb) || package.Price is null || package.Count > 0 || separate.Any(s => string.IsNullOrEmpty(s.Mlfb)))
        {
            yield break;
        }

        var separateCost = separate.Sum(s => (s.Price ?? 0) * s.Count);
        if (separateCost > package.Price)
        {
            yield return new PriceReductionByMultiAxesResult(input, info);
        }
    }
}
