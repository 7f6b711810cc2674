/*
 * Finds right-half modules with no matching left half immediately to their left. The neighbour and
 * half-matching tests come from MultipartModuleBase.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

internal class DanglingMultipartRightHalfRule : MultipartModuleBase, IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
    {
        // The modules are materialized once, because the list is scanned again for every
        // right-half module.
        var pluggedModules = input.PluggedModules.ToList();

        return pluggedModules
            .Where(IsRightHalfModule)
            .Where(module => IsDangling(module, pluggedModules))
            .Select(module => new DanglingMultipartRightHalfResult(input, module));
    }

    private static bool IsDangling(IPluggedModule module, IEnumerable<IPluggedModule> pluggedModules)
    {
        // A module is dangling when no periphery module is both its left neighbour and its
        // matching left half. An empty periphery set makes every right half dangling.
        return pluggedModules.Where(IsPeriphery).All(m => !IsLeftNeighbor(m, module) || !IsMatchingLeftHalf(m, module));
    }
}
