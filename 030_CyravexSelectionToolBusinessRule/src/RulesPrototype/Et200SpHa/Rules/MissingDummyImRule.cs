/*
 * Reports a missing dummy when a non-redundant, non-dummy IM is plugged and the redundant position
 * does not hold a dummy.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

internal class MissingDummyImRule : IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
    {
        var im = PluggedNonRedundantIm(input);

        if (im is NullModule)
        {
            yield break;
        }

        // If the found IM is itself in the redundant position, then that position is not a dummy,
        // so a result is still emitted.
        if (input.RedundantInterfaceModule.IsDummy)
        {
            yield break;
        }
        
        yield return new MissingDummyImResult(input, im);
    }

    /// <summary>
    /// Checks the primary position before the redundant one and returns the first match. If neither
    /// position matches, it returns the null module.
    /// </summary>
    private static IEt200SpHaInterfaceModule PluggedNonRedundantIm(IEt200SpHaDevice input)
    {
        var im = input.InterfaceModule;
        if (IsNonRedundantIm(input.InterfaceModule))
        {
            return im;
        }
        var redundantIm = input.RedundantInterfaceModule;
        if (IsNonRedundantIm(redundantIm))
        {
            return redundantIm;
        }
        return new Et200SpHaNullInterfaceModule();
    }

    private static bool IsNonRedundantIm(IEt200SpHaInterfaceModule interfaceModule)
    {
        // Excludes null modules, redundant IMs and dummy IMs.
        return interfaceModule is not NullModule &&
               interfaceModule is not { IsRedundant: true } and not { IsDummy: true };
    }
}
