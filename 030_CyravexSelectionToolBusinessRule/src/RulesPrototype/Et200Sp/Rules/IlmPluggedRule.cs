/*
 * Yields one IlmPluggedResult when any plugged module is in the IntelligentLinkModule article
 * group, and nothing otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal class IlmPluggedRule : IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        // Any stops at the first match, so there is one result however many such modules are
        // plugged.
        if (device.PluggedModules.Any(a => a.IsMemberOfArticleGroup("IntelligentLinkModule")))
        {
            yield return new IlmPluggedResult(device);
        }
    }


}
