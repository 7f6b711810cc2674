// Sinumerik rule (missing from the first commit): each selected software article whose software filter requires an
// article that is not selected too gives a PrerequisitesNotFulfilledResult; the rectifier adds the required article.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class PrerequisitesNotFulfilledRule : IRule<ISinumerikDevice>
{
    public IEnumerable<IResult> Execute(ISinumerikDevice input)
    {
        var selected = input.GetSelectedSoftware().Select(a => a.Mlfb).Distinct().ToList();
        var filters = input.GetSoftwareGroupings().SelectMany(g => g.Items ?? []).ToList();
        foreach (var mlfb in selected)
        {
            var filter = filters.FirstOrDefault(f => f.Mlfb == mlfb);
            if (filter is null)
            {
                continue;
            }

            foreach (var requirement in filter.RequiredSoftwareArticles.Where(r => !selected.Contains(r)))
            {
                yield return new PrerequisitesNotFulfilledResult(input, mlfb, requirement);
            }
        }
    }
}
