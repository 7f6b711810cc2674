using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

/// <summary>
/// Moves user selections between a selection model and the property of the business object that stores them.
/// </summary>
public static class LoadSaveHelper
{
	/// <summary>
	/// Applies the selections stored under <paramref name="propertyKey"/> (old project devices converted by the
	/// initializer) to the model; false when not every selection could be set.
	/// </summary>
	public static bool UpdateUserSelections(IGraph model, IBusinessObject identifiable, IModelInitializer modelInitializer, string propertyKey)
	{
		var userSelections = UserSelectionPersistenceHelper.GetUserSelections(identifiable, modelInitializer.ConvertOldProjectDevice, propertyKey);
		return new UserSelectionSetter(model, modelInitializer).SetUserSelections(userSelections);
	}

	/// <summary>
	/// Applies the given selections to the model; false when not every selection could be set.
	/// </summary>
	public static bool UpdateUserSelections(IEnumerable<KeyValuePair<string, string>> userSelections, IGraph model, IModelInitializer modelInitializer)
	{
		return new UserSelectionSetter(model, modelInitializer).SetUserSelections(userSelections);
	}

	/// <summary>
	/// Stores the given selections, formatted, under <paramref name="propertyKey"/> through the service.
	/// </summary>
	public static void SaveUserSelection(IEnumerable<KeyValuePair<string, string>> userSelections, IBusinessObject identifiable,
		IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep, IUserSelectionService userSelectionService, string propertyKey)
	{
		var formatted = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
		userSelectionService.Save(identifiable, mlfbs, mlfbsToKeep, formatted, propertyKey);
	}
}
