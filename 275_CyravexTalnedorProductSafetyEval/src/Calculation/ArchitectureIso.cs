/*
 * Lists the ISO categories; CatB is declared after Cat4, so its numeric value is 5, not 1.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public enum ArchitectureIso
{
	None,
	Cat1,
	Cat2,
	Cat3,
	Cat4,
	CatB
}
