// Sinumerik rule (missing from the first commit): when the single Safety Integrated axis licences of a SINUMERIK ONE cost
// more than the Safety Integrated multiple-axes package, the package is proposed in their place.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class PriceReductionBySafetyIntegratedMultipleAxesPackageRule : IRule<ISinumerikOneDevice>
{
    public IEnumerable<IResult> Execute(ISinumerikOneDevice input)
    {
        var info = input.GetSafetyIntegratedSoftwareInfo();
        if (info is null)
        {
            yield break;
        }

        var single = info.AxesAndSpindleSoftware;
        var package = info.MultipleAxesAndSpindleSoftware;
        if (string.IsNullOrEmpty(single.Mlfb) || string.IsNullOrEmpty(package.Mlfb) || single.Price is null || package.Price is null || package.Count > 0)
        {
            yield break;
        }

        if (single.Price * single.Count > package.Price)
        {
            yield return new PriceReductionByMultiAxesPackageResult(input, info);
        }
    }
}
