/*
 * Holds an optional CCF point value and the chosen option names, and Clone copies both into a new
 * list.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public class CcfFactorEstimationSettings:EstimationSettings<CcfFactorEstimationSettings>
{
    public int? Points { get; set; }


    public override CcfFactorEstimationSettings Clone()
    {
        return new()
        {
            Points = Points,
            SelectedOptions = [..SelectedOptions]
        };
    }
}
