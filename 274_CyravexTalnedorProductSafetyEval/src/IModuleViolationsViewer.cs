/*
 * A single call that asks an implementation to display the module violations.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

public interface IModuleViolationsViewer
{
	void ShowViolations();
}
