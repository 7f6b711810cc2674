using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business
{
    /// <summary>
    /// Save acts only on roots passed to Register beforehand. SaveInActiveTransaction expects its
    /// graph to be registered as well.
    /// </summary>
    public interface IPluginSaver
    {
		/// <summary>
		/// Saves all values of registered graphs.
		/// </summary>
		void Save();

		/// <summary>
		/// Save a specific registered graph in the current transaction.<br />
		/// The graph has to be registered beforehand by <see cref="Register"/>.
		/// </summary>
		void SaveInActiveTransaction(IGraph graph);

		/// <summary>
		/// Registers the given <see cref="Root"/> element as to save its values to the <see cref="IGraph.Values"/>.
		/// </summary>
		void Register(Root root);
	}
}
