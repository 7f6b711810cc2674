/*
 * Flags an initialized IM that has lost its partner position.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

internal class DanglingRedundantImRule : IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
    {
        var im = input.InterfaceModule;
        var redundantIm = input.RedundantInterfaceModule;

        // Here the primary IM is missing while an initialized module still sits in the redundant
        // position.
        if (im is NullModule && redundantIm is not NullModule && redundantIm.IsInitialized)
        {
            yield return new DanglingImResult(input, redundantIm);
        }
        // The property pattern also requires im to be non-null. An initialized primary is flagged
        // only if it is redundant.
        if (redundantIm is NullModule && im is { IsInitialized: true, IsRedundant: true })
        {
            yield return new DanglingImResult(input, im);
        }
    }
}
