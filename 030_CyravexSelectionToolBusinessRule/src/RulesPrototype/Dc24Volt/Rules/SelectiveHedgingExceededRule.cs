/*
 * Yields one SelectiveHedgingExceededResult for a circuit whose provider is a selectivity module
 * when any consumer's maximum current exceeds the provider's output current; otherwise yields
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt.Rules;

/// <summary>
/// Checks for selective hedging exceedance
/// </summary>
class SelectiveHedgingExceededRule : IRule<IDc24VoltCircuit>
{
    public IEnumerable<IResult> Execute(IDc24VoltCircuit input)
    {
        var provider = input.Provider;
        // The property pattern also rejects a null provider.
        if (provider is not {IsSelectivityModule: true})
        {
            yield break;
        }

        var maxOutputCurrent = input.Provider.CurrentMax;
        // The comparison is strict, so a consumer drawing exactly the limit, e.g. 5 A against 5 A,
        // does not trigger.
        if (input.Consumers.Any(c => c.CurrentMax > maxOutputCurrent))
        {
            yield return new SelectiveHedgingExceededResult(input);
        }
    }
}
