/*
 * Reports communication modules that are not in the "Profibus" article group. DistinctBy on Mlfb
 * gives one result per article number even when several such modules are plugged, and the query
 * runs lazily when enumerated.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    internal sealed class ProfinetOnlyCommunicationModuleRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            return device.PluggedModules
                .DistinctBy(m => m.Mlfb)
                .Where(m => m.IsMemberOfArticleGroup("CommunicationModule")
                    && !m.IsMemberOfArticleGroup("Profibus"))
                .Select(m => new ProfinetOnlyCommunicationModuleResult(device, m.Mlfb));
        }
    }
}
