/*
 * A calculation result that always reports Ok; its name and description text ids stay null.
 */
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

public class OkResult : CalculationResult
{ 
    public override string DescriptionTextId { get; }

    public override string NameTextId { get; }

    public override CalculationResultType ResultType => CalculationResultType.Ok;
}
