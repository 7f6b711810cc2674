/*
 * Reports each left-half multipart periphery module that has no matching right half in the slot
 * directly after it. It yields one MissingMultipartRightHalfResult per such module, using the
 * periphery, half-role, matching and neighbor tests from MultipartModuleBase.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal sealed class MissingMultipartRightHalfRule : MultipartModuleBase, IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
        {
            // The filtered periphery is materialized once, so IsDangling scans the same list for
            // every left half without re-running the filter.
            var pluggedPeriphery = input.PluggedModules.Where(IsPeriphery).ToList();
            return pluggedPeriphery
                .Where(IsLeftHalfModule)
                .Where(module => IsDangling(module, pluggedPeriphery))
                .Select(module => new MissingMultipartRightHalfResult(input, module));
        }

        /// <summary>
        /// A module is dangling when no right half both sits at slot+1 and matches it; if there are
        /// no right halves at all, All returns true and the module counts as dangling.
        /// </summary>
        private static bool IsDangling(IPluggedModule module, IEnumerable<IPluggedModule> pluggedModules) =>
            pluggedModules
                .Where(IsRightHalfModule)
                .All(m => !IsRightNeighbor(m, module) || !IsMatchingRightHalf(m, module));
    }
}
