namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
	using Cyravex.Business.SelectionTool.Model;

	/// <summary>
	/// Interface for a external Dt configurator.
	/// </summary>
	public interface IExternalConfiguratorService
	{
		/// <summary>
		/// Generates the specific external configurator.
		/// </summary>
		/// <param name="forDevice">The device for which to generate the configurator.</param>
		/// <param name="inSolutionGraph">The complete solution graph.</param>
		/// <returns><see cref="IExternalConfigurator"/>extrenal configurator</returns>
		IExternalConfigurator Configurator(Device forDevice, ISolutionGraph inSolutionGraph);
	}
}
