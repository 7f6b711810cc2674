/*
 * Holds an optional DC value and chosen option names, and Clone gives the copy its own option
 * list.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public class DcEstimationSettings:EstimationSettings<DcEstimationSettings>
{
    public int? Dc { get; set; }

    public override DcEstimationSettings Clone()
    {
        return new DcEstimationSettings()
        {
            Dc = Dc,
            SelectedOptions = [..SelectedOptions]
        };
    }
}
