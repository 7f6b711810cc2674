// Sinumerik rule (missing from the first commit): a SINUMERIK 828D carries the CNC software that its controller,
// application area and software package call for; when its CncSoftware container holds anything else,
// DefaultAccessoryEnforcer puts that software in.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class DefaultAccessories828DRule : IRule<ISinumerik828DDevice>
{
    public IEnumerable<IResult> Execute(ISinumerik828DDevice input)
    {
        var applicable = input.GetApplicableCncSoftwareMlfb();
        if (string.IsNullOrEmpty(applicable))
        {
            yield break;
        }

        var current = input.GetArticleList("CncSoftware");
        if (current.Count != 1 || current[0].Mlfb != applicable)
        {
            yield return new DefaultAccessoryResult<ISinumerikDevice>(input, applicable);
        }
    }
}
