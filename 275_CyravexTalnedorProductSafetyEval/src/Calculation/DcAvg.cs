/*
 * Declares four levels; None is first, so it is the default value.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public enum DcAvg
{
	None,
	Low,
	Medium,
	High
}
