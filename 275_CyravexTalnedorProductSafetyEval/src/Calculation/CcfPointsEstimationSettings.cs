/*
 * Holds an optional points value and chosen option names, and Clone copies both so the copy has
 * its own option list.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public class CcfPointsEstimationSettings:EstimationSettings<CcfPointsEstimationSettings>
{
    public int? Points { get; set; }

    public override CcfPointsEstimationSettings Clone()
    {
        return new()
        {
            Points = Points,
            SelectedOptions = [..SelectedOptions]
        };
    }
}
