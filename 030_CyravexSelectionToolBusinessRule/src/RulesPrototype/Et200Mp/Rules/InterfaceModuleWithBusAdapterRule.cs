/*
 * Pairs an ET 200MP device's interface module with its bus adapter for the fiber optic check in
 * InterfaceModuleMfHfWithFiberOpticBusAdapterInvestigator.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Rules;

internal sealed class InterfaceModuleWithBusAdapterRule : IRule<IEt200MpDevice>
{
    public IEnumerable<IResult> Execute(IEt200MpDevice input)
    {
        // Only the first plugged interface module, and then only its first bus adapter, is
        // considered.
        var im = input.PluggedModules.FirstOrDefault(m => m.IsMemberOfArticleGroup("Interfacemodule"));
        IAccessory? busAdapter = im?.Accessories().FirstOrDefault(a => a.IsMemberOfArticleGroup("BusAdapter"));

        if (busAdapter is not null)
        {
            // im is non-null here, because busAdapter can only be set when an interface module was
            // found.
            yield return new ImWithBusAdapterResult(input, im!, busAdapter);
        }
    }
}
