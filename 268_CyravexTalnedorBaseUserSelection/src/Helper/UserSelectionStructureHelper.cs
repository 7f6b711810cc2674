using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

/// <summary>
/// provides functions to supply different valid structures of the selection graph.
/// </summary>
public static class UserSelectionStructureHelper
{
	/// <summary>
	/// Gets an option of a given tree page in form of a bool.
	/// </summary>
	/// <param name="model">The io model of the structure.</param>
	/// <param name="pageName">The name of the page.</param>
	/// <param name="optionName">The name of the option.</param>
	public static UserSelectionConfiguratorOptionalBool GetBoolOnPage(IGraph model, string pageName, string optionName)
	{
		// The cast throws InvalidCastException when the named option is not a bool option.
		return (UserSelectionConfiguratorOptionalBool)GetOptionOnPage(model, pageName, optionName);
	}

	/// <summary>
	/// Gets an child option in form of a bool.
	/// </summary>
	public static UserSelectionConfiguratorOptionalBool GetChildBool(IGraph model, UserSelectionConfiguratorComposition parent, string name)
	{
		// A null child casts to null, while a child of another type throws InvalidCastException.
		return (UserSelectionConfiguratorOptionalBool)UserSelectionConfiguratorHelper.GetChild(model, parent, name);
	}

	/// <summary>
	/// Gets an child option in form of a double.
	/// </summary>
	public static UserSelectionConfiguratorOptionalDouble GetChildDouble(IGraph model, UserSelectionConfiguratorComposition parent, string name)
	{
		return (UserSelectionConfiguratorOptionalDouble)UserSelectionConfiguratorHelper.GetChild(model, parent, name);
	}

	/// <summary>
	/// Gets an child option in form of a int.
	/// </summary>
	public static UserSelectionConfiguratorOptionalInt GetChildInt(IGraph model, UserSelectionConfiguratorComposition parent, string name)
	{
		return (UserSelectionConfiguratorOptionalInt)UserSelectionConfiguratorHelper.GetChild(model, parent, name);
	}

	/// <summary>
	/// Gets an child option in form of a list.
	/// </summary>
	public static UserSelectionConfiguratorList GetChildList(IGraph model, UserSelectionConfiguratorComposition parent, string name)
	{
		return (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetChild(model, parent, name);
	}

	/// <summary>
	/// Gets an child option in form of a string.
	/// </summary>
	public static UserSelectionConfiguratorOptionalString GetChildString(IGraph model, UserSelectionConfiguratorComposition parent, string name)
	{
		return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, parent, name);
	}

	/// <summary>
	/// Gets an child composition.
	/// </summary>
	public static UserSelectionConfiguratorComposition GetComposition(IGraph model, UserSelectionConfiguratorComposition parent, string name)
	{
		return (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, parent, name);
	}

	/// <summary>
	/// Gets an option of a given tree page in form of a double.
	/// </summary>
	/// <param name="model">The io model of the structure.</param>
	/// <param name="pageName">The name of the page.</param>
	/// <param name="optionName">The name of the option.</param>
	public static UserSelectionConfiguratorOptionalDouble GetDoubleOnPage(IGraph model, string pageName, string optionName)
	{
		return (UserSelectionConfiguratorOptionalDouble)GetOptionOnPage(model, pageName, optionName);
	}

	/// <summary>
	/// Gets an option of a given tree page in form of an int.
	/// </summary>
	/// <param name="model">The io model of the structure.</param>
	/// <param name="pageName">The name of the page.</param>
	/// <param name="optionName">The name of the option.</param>
	public static UserSelectionConfiguratorOptionalInt GetIntOnPage(IGraph model, string pageName, string optionName)
	{
		return (UserSelectionConfiguratorOptionalInt)GetOptionOnPage(model, pageName, optionName);
	}

	/// <summary>
	/// Gets an option of a given tree page in form of a list.
	/// </summary>
	/// <param name="model">The io model of the structure.</param>
	/// <param name="pageName">The name of the page.</param>
	/// <param name="optionName">The name of the option.</param>
	public static UserSelectionConfiguratorList GetListOnPage(IGraph model, string pageName, string optionName)
	{
		return (UserSelectionConfiguratorList)GetOptionOnPage(model, pageName, optionName);
	}

	/// <summary>
	/// Gets all list type options from the model.
	/// </summary>
	public static IEnumerable<UserSelectionConfiguratorList> GetListOptions(IGraph model)
	{
		// Returns lists from every page, not only from one page.
		return model.Nodes.OfType<UserSelectionConfiguratorList>();
	}

	/// <summary>
	/// Gets an option of the tree by tree page and option name(if existing).
	/// </summary>
	/// <param name="model">The io model of the structure.</param>
	/// <param name="pageName">The name of the page.</param>
	/// <param name="optionName">The name of the option.</param>
	public static UserSelectionConfiguratorBusinessObject GetOptionOnPage(IGraph model, string pageName, string optionName)
	{
		var page = GetPage(model, pageName);
		// The page is found under the root first, so option names only need to be unique within
		// one page.
		return UserSelectionConfiguratorHelper.GetChild(model, page, optionName);
	}

	/// <summary>
	/// Gets all configurable options of the tree.
	/// </summary>
	public static IEnumerable<UserSelectionConfiguratorOptionalValueBase> GetOptions(IGraph model)
	{
		// Returns every node deriving from the optional value base, whatever page it sits on.
		return model.Nodes.OfType<UserSelectionConfiguratorOptionalValueBase>();
	}

	/// <summary>
	/// Gets a page from the tree by its name.
	/// </summary>
	public static UserSelectionConfiguratorComposition GetPage(IGraph model, string pageName)
	{
		var root = UserSelectionConfiguratorHelper.GetRoot(model);
		// Only direct children of the root count as pages here.
		return GetComposition(model, root, pageName);
	}

	/// <summary>
	/// Gets all pages of the tree.
	/// </summary>
	public static IEnumerable<UserSelectionConfiguratorComposition> GetPages(IGraph model)
	{
		// Returns every composition in the graph, including nested ones, not just the pages below
		// the root.
		return model.Nodes.OfType<UserSelectionConfiguratorComposition>();
	}

	/// <summary>
	/// Gets an option of a given tree page in form of a string.
	/// </summary>
	/// <param name="model">The io model of the structure.</param>
	/// <param name="pageName">The name of the page.</param>
	/// <param name="optionName">The name of the option.</param>
	public static UserSelectionConfiguratorOptionalString GetStringOnPage(IGraph model, string pageName, string optionName)
	{
		return (UserSelectionConfiguratorOptionalString)GetOptionOnPage(model, pageName, optionName);
	}

	public static UserSelectionConfiguratorOptionalArticle GetArticleOnPage(IGraph model, string pageName, string optionName)
	{
		// Casts like the other page getters and throws when the option is not an article.
		return (UserSelectionConfiguratorOptionalArticle)GetOptionOnPage(model, pageName, optionName);
	}
}
