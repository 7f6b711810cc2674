/*
 * Shared option list and typed copy method for estimation settings.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public abstract class EstimationSettings<T>
{
    public List<string> SelectedOptions { get; set; } = [];

    public  abstract T Clone();
}
