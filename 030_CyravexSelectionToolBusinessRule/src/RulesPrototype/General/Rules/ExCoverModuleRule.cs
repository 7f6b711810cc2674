/*
 * Yields one result for each plugged module in the ExLoadGroupCompatibleCoverModule article group;
 * the result carries the module itself rather than its slot position.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    internal sealed class ExCoverModuleRule : IRule<IEt200SpBaseDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpBaseDevice device)
        {
            foreach (var module in device.PluggedModules)
            {
                if (module.IsMemberOfArticleGroup("ExLoadGroupCompatibleCoverModule"))
                {
                    yield return new ExCoverModuleResult(device, module);
                }
            }
        }
    }
}
