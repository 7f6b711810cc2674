// Result carrier of the Sinumerik rules (missing from the first commit): an article lacks an article it requires.
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class PrerequisitesNotFulfilledResult : BaseResult
{
    public PrerequisitesNotFulfilledResult(ISinumerikDevice device, string articleMlfb, string requirementMlfb)
        : base(device)
    {
        ArticleMlfb = articleMlfb;
        RequirementMlfb = requirementMlfb;
    }

    public string ArticleMlfb { get; }

    public string RequirementMlfb { get; }
}
