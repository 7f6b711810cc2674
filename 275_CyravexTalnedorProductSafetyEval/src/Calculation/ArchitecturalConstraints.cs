/*
 * Declares four options as an enum; Yes comes first, so it is the default value.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public enum ArchitecturalConstraints
{
	Yes,
	EmergencyStop,
	PositionSwitch,
	No
}
