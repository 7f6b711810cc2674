/*
 * Flags dummy IMs that have no real partner.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

internal class DanglingDummyImRule : IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice input)
    {
        var im = input.InterfaceModule;
        var redundantIm = input.RedundantInterfaceModule;

        // The primary IM is flagged whenever it is a dummy.
        if (im.IsDummy)
        {
            yield return new DanglingImResult(input, im);
        }

        if (redundantIm.IsDummy)
        {
            // A dummy in the redundant position is flagged only when the primary is missing or is
            // also a dummy. When both are dummies, two results are produced.
            if (im is NullModule || im.IsDummy)
            {
                yield return new DanglingImResult(input, redundantIm);
            }
        }
    }
}
