/*
 * Emits one info message for each multi-axes price reduction result on a Sinumerik device. The
 * text id is fixed, and the message carries four software Mlfbs for
 * PriceReductionByMultiAxesRectifier.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Result = Cyravex.Talnedor.Product.Sinumerik.Rules.Results.PriceReductionByMultiAxesResult;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;

internal class PriceReductionByMultiAxesInvestigator : IInvestigator
{
    public const string Id = "PriceReductionByMultiAxes";
    private const string TextId = "SinumerikOne.PriceReductionByMultiAxes";

    public string? OldRuleId => null;
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        foreach (var result in results.Of<Result>().In<ISinumerikDevice>())
        {
            yield return new Message(
                Id,
                TextId,
                result.AssociatedObject,
                MessageType.Info,
                [result.CompatibleAxesSoftware,
                 result.CompatiblePosAxesSoftware,
                 result.CompatibleChannelSoftware,
                 result.CompatibleMultiSoftware]);
        }
    }
}
