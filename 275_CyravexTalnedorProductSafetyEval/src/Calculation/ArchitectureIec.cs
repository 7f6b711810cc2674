/*
 * Declares three options; None is first, so it is the default value.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public enum ArchitectureIec
{
	None,
	OneChannel,
	TwoChannel
}
