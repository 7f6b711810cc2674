/*
 * Yields one result when the extension racks mix module kinds. Across all extension-rack slots, at
 * least one module must be in the IntelligentLinkModule group and at least one must not.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal class Only3Rc7OrAlModulesRule: IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        var modulesInExtensionRacks = device
            .Racks.Where(rack => rack.RackType == "Extension")
            .SelectMany(rack => rack.Slots)
            .ToList();

        bool has3Rc7OrAlModules =
            modulesInExtensionRacks.Select(slot => slot.Modules).Any(m => m.Any(Is3Rc7Module));

        // Both checks look at every module of every slot, so the mix may sit in different slots or
        // racks, and empty slots count toward neither.
        bool hasOtherModules =
            modulesInExtensionRacks.Select(slot => slot.Modules).Any(m => m.Any(module => !Is3Rc7Module(module)));

        if (hasOtherModules && has3Rc7OrAlModules)
        {
            yield return new Only3Rc7OrAlModulesResult(device);
        }
    }
    
    private static bool Is3Rc7Module(IModule module)
    {
        return module.IsMemberOfArticleGroup("IntelligentLinkModule");
    }
}
