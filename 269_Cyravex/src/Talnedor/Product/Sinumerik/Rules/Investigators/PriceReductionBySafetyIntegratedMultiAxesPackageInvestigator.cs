/*
 * Emits one info message for each safety integrated multi-axes package result. It carries the
 * single-axes software and the multi-axes software that can replace it.
 * PriceReductionBySafetyIntegratedMultiAxesPackageRectifier reads those two values by index.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Result = Cyravex.Talnedor.Product.Sinumerik.Rules.Results.PriceReductionByMultiAxesPackageResult;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;

public class PriceReductionBySafetyIntegratedMultiAxesPackageInvestigator : IInvestigator
{
    public const string Id = "PriceReductionThroughSafetyIntegratedMultipleAxesPackage";
    private const string TextId = "SinumerikOne.PriceReductionThroughSafetyIntegratedMultipleAxesPackage";

    public string? OldRuleId => null;
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Unlike the other investigators here, results are not filtered with
        // In<ISinumerikDevice>(). Every result of this type produces a message.
        foreach (var result in results.Of<Result>())
        {
            yield return CreateMessage(result);
        }
    }

    private IMessage CreateMessage(Result result)
    {
        return new Message(
            Id,
            TextId,
            result.AssociatedObject,
            MessageType.Info,
            [result.CompatibleSoftware,
             result.CompatibleMultiSoftware]);
    }
}
