/*
 * Yields one IclModulePluggedResult for an IS7LogoDevice when any of its modules belongs to the
 * LogoIcl article group. Several such modules still give a single result.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo.Rules
{
    internal class IclModulePluggedRule : IRule<IS7LogoDevice>
    {
        public IEnumerable<IResult> Execute(IS7LogoDevice device)
        {
            if (device.Modules.Any(a => a.IsMemberOfArticleGroup("LogoIcl")))
            {
                yield return new IclModulePluggedResult(device);
            }
        }
    }
}
