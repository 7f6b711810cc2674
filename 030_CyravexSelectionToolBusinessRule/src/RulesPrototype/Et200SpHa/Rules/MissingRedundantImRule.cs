/*
 * Yields at most one MissingRedundantImResult: for the interface module, or failing that the
 * redundant interface module, when that module is present, uninitialized, redundant and not a
 * dummy.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal class MissingRedundantImRule : IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice input) {
            var im = input.InterfaceModule;
            if (im is not null && !im.IsInitialized && im.IsRedundant && !im.IsDummy) {
                yield return new MissingRedundantImResult(input, im);
            }
            else {
                // The redundant module is checked only when the primary did not qualify, so the
                // two never both produce a result.
                var rim = input.RedundantInterfaceModule;
                if (rim is not null && !rim.IsInitialized && rim.IsRedundant && !rim.IsDummy) {
                    yield return new MissingRedundantImResult(input, rim);
                }
            }
        }
    }
}
