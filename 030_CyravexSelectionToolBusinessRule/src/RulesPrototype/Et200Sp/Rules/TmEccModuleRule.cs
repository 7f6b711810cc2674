/*
 * Collects every plugged module in the "TechnologyModuleCharging" group. It yields a single result
 * holding all of them, or nothing if there are none.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    internal class TmEccModuleRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            var tmEccModules = device.PluggedModules.Where(m => m.IsMemberOfArticleGroup("TechnologyModuleCharging"))
                .ToList();
            if (tmEccModules.Any())
            {
                yield return new TmEccModulesResult(device, tmEccModules);
            }
        }
    }
}
