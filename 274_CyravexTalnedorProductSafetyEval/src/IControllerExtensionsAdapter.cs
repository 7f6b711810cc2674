/*
 * Creates a new solution for an account and fetches that account's target project.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

public interface IControllerExtensionsAdapter
{
	void CreateNewSolution(TalnedorCloud.Business.Account account);
	Business.SelectionTool.Model.Project GetTarget(TalnedorCloud.Business.Account account);
}
