using Cyravex.Business.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

/// <summary>
/// This class defines the behavior of a model to initialize or clear it.
/// </summary>
/// <remarks>This class is just a simple implementation and have to be overwritten.</remarks>
public class ModelInitializer : IModelInitializer
{
	public virtual void ClearSelection(IGraph model, UserSelectionConfiguratorBusinessObject element)
	{
		// List is matched first; the order of the other cases only matters if a node derives from
		// several of these types, and a node matching none is left unchanged.
		switch (element)
		{
			case UserSelectionConfiguratorList list:
				ClearList(model, list);
				break;
			case UserSelectionConfiguratorOptionalString stringElement:
				ClearOptionalString(stringElement);
				break;
			case UserSelectionConfiguratorOptionalInt intElement:
				ClearOptionalInt(intElement);
				break;
			case UserSelectionConfiguratorOptionalBool boolElement:
				ClearOptionalBool(boolElement);
				break;
			case UserSelectionConfiguratorOptionalArticle articleElement:
				ClearOptionalArticle(articleElement);
				break;
			case UserSelectionConfiguratorOptionalDouble doubleElement:
				ClearOptionalDouble(doubleElement);
				break;
		}
	}

	public virtual void ClearOptionalDouble(UserSelectionConfiguratorOptionalDouble element)
	{
		element.ClearValue();
	}

	protected virtual void ClearList(IGraph model, UserSelectionConfiguratorList list)
	{
		// Clearing a list resizes it to the default count, which is zero unless a subclass
		// overrides it.
		var count = GetDefaultElementCount();
		UserSelectionConfiguratorListHelper.UpdateCount(model, list, count, this);
	}

	protected virtual void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
	{
		// A bool is cleared to false rather than to an unset value.
		option.Value = false;
	}

	protected virtual void ClearOptionalArticle(UserSelectionConfiguratorOptionalArticle option)
	{
		option.ClearAll();
	}

	protected virtual void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
	{
		option.ClearValue();
	}

	protected virtual void ClearOptionalString(UserSelectionConfiguratorOptionalString option)
	{
		option.ClearValue();
	}

	/// <summary>
	/// Converts the selections of a project module card to the dictionary keys that are specified in the concrete implementation.
	/// </summary>
	/// <param name="identifiable">The business object holding the selections.</param>
	/// <returns>Converted selections as an enumerable of <see cref="KeyValuePair{TKey,TValue}"/>.</returns>
	public virtual IEnumerable<KeyValuePair<string, string>> ConvertOldProjectDevice(IBusinessObject identifiable)
	{
		// By default there is nothing to convert, so an empty sequence is returned.
		return [];
	}

	/// <summary>
	/// Creates a new child model for a list model.
	/// </summary>
	/// <param name="core">The core that is holding the list.</param>
	/// <param name="listElementModel">The list child model to wrap in a view model.</param>
	public virtual ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
	{
		// The default returns null; a subclass must override this before list elements are shown.
		return null;
	}

	/// <summary>
	/// Gets the expected number of board children for a module row(card) in this graph.
	/// </summary>
	public virtual int GetDefaultElementCount()
	{
		return 0;
	}

	/// <summary>
	/// Initializes a module row with default values specific to this configurator.
	/// </summary>
	/// <param name="model">The root model to query names etc. from.</param>
	/// <param name="list">The list that the modules is in.</param>
	/// <param name="element">The module to initialize.</param>
	public virtual void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
	{
	}
}
