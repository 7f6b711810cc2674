// Sinumerik rule (missing from the first commit): selected software of a SINUMERIK ONE whose software filter for the
// controller does not list the device's variant (standard or export) is not valid there; ValidSoftwareEnforcer removes it.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class ValidSoftwareRule : IRule<ISinumerikOneDevice>
{
    public IEnumerable<IResult> Execute(ISinumerikOneDevice input)
    {
        var filters = input.GetSoftwareGroupings().SelectMany(g => g.Items ?? []).ToList();
        var invalid = input.GetSelectedSoftware()
            .Select(a => a.Mlfb)
            .Distinct()
            .Where(mlfb => filters.FirstOrDefault(f => f.Mlfb == mlfb) is { } filter && !filter.FilterVariants.Contains(input.Variant))
            .ToList();
        if (invalid.Count > 0)
        {
            yield return new ValidSoftwareResult<ISinumerikOneDevice>(input, invalid);
        }
    }
}
