using Shared.Axis.DomainModel;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater;

/// <summary>
/// Interface for updating lists based on axis kind.
/// </summary>
public interface IListUpdater
{
	/// <summary>
	/// Updates the list
	/// </summary>
	/// <param name="modifiedOption">Modified Axis</param>
	void UpdateList(PossibleOption modifiedOption);
}
