/*
 * Builds a user-selection configurator tree inside a graph by hand, one call per node. A caller
 * first creates the root with AddRoot, then passes each returned composition as the parent of
 * later nodes, so the tree takes the nesting of these calls. Every node except the root goes
 * through SetPropertiesAndAdd, which takes its name and tree id from the parent and links it into
 * the graph below that parent. Lists and typed options are then handed to the model initializer's
 * ClearSelection, while compositions are only added.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

/// <summary>
/// Builds the selection graph: each node gets its name and tree id, is linked below its parent and
/// options start from the initializer's cleared selection.
/// </summary>
public static class UserSelectionConfiguratorCompositionHelper
{
	public static UserSelectionConfiguratorComposition AddRoot(IGraph model, string name)
	{
		// The root has no parent to derive a tree id from, so its tree id is its name.
		var root = new UserSelectionConfiguratorComposition { Name = name, TreeId = name };
		UserSelectionConfiguratorHelper.AddRootNode(model, root);
		return root;
	}

	public static UserSelectionConfiguratorComposition AddComposition(IGraph model, string name, UserSelectionConfiguratorComposition parent)
	{
		// Compositions get no ClearSelection call, unlike lists and options.
		return SetPropertiesAndAdd(model, name, parent, new UserSelectionConfiguratorComposition());
	}

	public static UserSelectionConfiguratorList AddList(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer)
	{
		// The node is added to the graph before ClearSelection, which receives the graph along
		// with the node.
		var list = SetPropertiesAndAdd(model, name, parent, new UserSelectionConfiguratorList());
		// Clearing a list fills it up to the initializer's default element count.
		modelInitializer.ClearSelection(model, list);
		return list;
	}

	public static UserSelectionConfiguratorOptionalString AddOptionString(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer, bool isRequired = false)
	{
		return AddOption(model, name, parent, modelInitializer, new UserSelectionConfiguratorOptionalString { IsRequired = isRequired });
	}

	public static UserSelectionConfiguratorOptionalBool AddOptionBool(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer, bool isRequired = false)
	{
		return AddOption(model, name, parent, modelInitializer, new UserSelectionConfiguratorOptionalBool { IsRequired = isRequired });
	}

	public static UserSelectionConfiguratorOptionalInt AddOptionInt(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer,
		int minValue = int.MinValue, int maxValue = int.MaxValue, bool isRequired = false)
	{
		// The defaults int.MinValue and int.MaxValue leave the range open; a caller passes
		// minValue 1 and maxValue 10 to allow only 1 to 10.
		var option = new UserSelectionConfiguratorOptionalInt { MinValue = minValue, MaxValue = maxValue, IsRequired = isRequired };
		return AddOption(model, name, parent, modelInitializer, option);
	}

	public static UserSelectionConfiguratorOptionalDouble AddOptionDouble(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer,
		double minValue = double.MinValue, double maxValue = double.MaxValue, int decimalPlaces = 0, bool isNullValueAllowed = true, bool isRequired = false)
	{
		// With no arguments, the option has an open range, 0 decimal places, allows a null value
		// and is not required.
		var option = new UserSelectionConfiguratorOptionalDouble
		{
			MinValue = minValue, MaxValue = maxValue, DecimalPlaces = decimalPlaces, IsNullValueAllowed = isNullValueAllowed, IsRequired = isRequired
		};
		return AddOption(model, name, parent, modelInitializer, option);
	}

	public static UserSelectionConfiguratorOptionalArticle AddOptionArticle(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer, bool isRequired = false)
	{
		return AddOption(model, name, parent, modelInitializer, new UserSelectionConfiguratorOptionalArticle { IsRequired = isRequired });
	}

	public static UserSelectionImagesWithDescription AddOptionImagesWithDescription(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer)
	{
		return AddOption(model, name, parent, modelInitializer, new UserSelectionImagesWithDescription());
	}

	/// <summary>
	/// The same instance that was passed in is returned, typed as T, so each public method hands
	/// back its concrete option type.
	/// </summary>
	private static T AddOption<T>(IGraph model, string name, UserSelectionConfiguratorComposition parent, IModelInitializer modelInitializer, T option)
		where T : UserSelectionConfiguratorOptionalValueBase
	{
		SetPropertiesAndAdd(model, name, parent, option);
		modelInitializer.ClearSelection(model, option);
		return option;
	}

	/// <summary>
	/// The constraint admits every node kind used here, compositions and lists as well as options.
	/// </summary>
	private static T SetPropertiesAndAdd<T>(IGraph model, string name, UserSelectionConfiguratorComposition parent, T element)
		where T : UserSelectionConfiguratorBusinessObject
	{
		UserSelectionConfiguratorHelper.SetNameAndTreeId(name, parent, element);
		UserSelectionConfiguratorHelper.AddNode(model, parent, element);
		return element;
	}
}
