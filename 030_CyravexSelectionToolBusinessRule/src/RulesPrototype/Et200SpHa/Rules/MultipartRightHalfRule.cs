/*
 * Yields a MultipartRightHalfResult for each right-half periphery module that has a matching left
 * half in the slot directly before it, mirroring the missing-right-half check.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal sealed class MultipartRightHalfRule : MultipartModuleBase, IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
        {
            var pluggedPeriphery = input.PluggedModules.Where(IsPeriphery).ToList();
            return pluggedPeriphery
                .Where(IsRightHalfModule)
                .Where(m => RightHalfModuleWithMatchingLeftHalf(m, pluggedPeriphery))
                .Select(m => new MultipartRightHalfResult(input, m));
        }
        
        /// <summary>
        /// Searches the same periphery list for a left half at slot-1 that matches this right half;
        /// a right half in slot 6 can pair only with a left half in slot 5.
        /// </summary>
        private static bool RightHalfModuleWithMatchingLeftHalf(IPluggedModule rightHalfModule,
            IEnumerable<IPluggedModule> pluggedPeriphery) =>
            pluggedPeriphery
                .Where(IsLeftHalfModule)
                .Any(m => IsLeftNeighbor(m, rightHalfModule) && 
                          IsMatchingLeftHalf(m, rightHalfModule));
    }
}
