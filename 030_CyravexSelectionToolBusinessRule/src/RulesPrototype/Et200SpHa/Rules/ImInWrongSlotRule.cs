using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

internal class ImInWrongSlotRule : IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
    {
        if (HasNonRedundantImInWrongSlot(input))
        {
            yield return new ImInWrongSlotResult(input, input.RedundantInterfaceModule);
        }
    }

    private static bool HasNonRedundantImInWrongSlot(IEt200SpHaDevice input)
    {
        // An initialized non-redundant IM always sits in the first position. Finding an
        // uninitialized real module in the second slot means it was placed there by hand.
        return input.RedundantInterfaceModule is not NullModule
               && input.RedundantInterfaceModule is { IsDummy: false, IsInitialized: false };
        // initializing ensures implying that the non redundant im is in the first position.
        // If it is suddenly in the right position, it is in the wrong slot.
    }
}
