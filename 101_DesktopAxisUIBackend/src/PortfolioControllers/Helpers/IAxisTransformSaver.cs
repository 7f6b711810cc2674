using Cyravex.Plugin;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;

/// <summary>
/// Axis transform saver interface.
/// Defines methods for saving axis transform within or outside of a transaction.
/// </summary>
public interface IAxisTransformSaver
{
	/// <summary>
	/// Saves the axis transform.
	/// </summary>
	void Save();

	/// <summary>
	/// Saves the axis transform in a transaction.
	/// </summary>
	/// <param name="graph">The current graph.</param>
	void SaveInTransaction(IGraph graph);
}
