/*
 * Yields a NoInterfaceModuleResult when the device has no plugged interface modules, so an empty
 * sequence means at least one is present.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal sealed class NoInterfaceModuleRule : IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice input)
    {
        if (!input.PluggedInterfaceModules.Any())
        {
            yield return new NoInterfaceModuleResult(input);
        }
    }
}
