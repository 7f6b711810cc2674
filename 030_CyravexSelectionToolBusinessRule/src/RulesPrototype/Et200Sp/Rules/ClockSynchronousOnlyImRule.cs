/*
 * Yields one ClockSynchronousOnlyImResult, carrying the Mlfb, for each plugged module in the
 * ClockSynchronousOnlyIm article group. The query is returned unevaluated, so it runs again
 * against the current modules each time the results are enumerated.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class ClockSynchronousOnlyImRule :  IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            const string clockSyncOnly = "ClockSynchronousOnlyIm";
            return device.PluggedModules
                .Where(mod => mod.IsMemberOfArticleGroup(clockSyncOnly))
                .Select(mod => new ClockSynchronousOnlyImResult<IEt200SpDevice>(device, mod.Mlfb));
        }
    }
}
