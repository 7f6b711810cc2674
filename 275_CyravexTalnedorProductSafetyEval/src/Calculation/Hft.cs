/*
 * Declares three values; Hft0 is first, so it is the default value.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public enum Hft
{
	Hft0,
	Hft1,
	Hft2
}
