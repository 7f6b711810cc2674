using System.Globalization;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

/// <summary>
/// Enables setting of configurations from a dictionary.
/// </summary>
internal class UserSelectionSetter
{
	/// <inheritdoc />
	public UserSelectionSetter(IGraph model, IModelInitializer modelInitializer)
	{
		Model = model;
		ModelInitializer = modelInitializer;
	}

	protected IModelInitializer ModelInitializer { get; }

	protected IGraph Model { get; }

	/// <summary>
	/// Clears all selections in the user selection configurator in descending order (from lowest hierarchy to highest hierarchy).
	/// </summary>
	private void ClearAllSelections()
	{
		// Deepest nodes are cleared first: more dots in the tree id means further down, so "a.b.c"
		// (2 dots) is cleared before "a.b" (1) and "a" (0).
		var nodesToClear = Model.Nodes.OfType<UserSelectionConfiguratorBusinessObject>().OrderByDescending(node => CountTreeIdSeparators(node.TreeId)).ToList();

		foreach (var node in nodesToClear)
		{
			ClearSelection(node);
		}
	}

	/// <summary>
	/// Clears the selection of the node/configurator according to the type.
	/// </summary>
	private void ClearSelection(UserSelectionConfiguratorBusinessObject node)
	{
		ModelInitializer.ClearSelection(Model, node);
	}

	/// <summary>
	/// Counts how many separators are necessary to reach the parent in a treeId string.
	/// </summary>
	/// <param name="treeId">The tree id that identifies the specific configurator node.</param>
	/// <returns>The number of separators that are necessary to reach the node's parent node.</returns>
	private static int CountTreeIdSeparators(string treeId)
	{
		// Counts every dot in the id, so "page.list.0" gives 2; a null tree id throws here.
		return treeId.Count(character => character == '.');
	}

	/// <summary>
	/// Gets a node in the user selection configurator specified by its <paramref name="treeId" />.
	/// </summary>
	/// <param name="treeId">A string identifying a specific node.</param>
	/// <returns>The specified node.</returns>
	private UserSelectionConfiguratorBusinessObject GetNode(string treeId)
	{
		// Returns the first node whose id matches exactly, or whose id is the part before '+' in a
		// key such as "page.item+Count"; returns null when nothing matches.
		return Model.Nodes.OfType<UserSelectionConfiguratorBusinessObject>()
			.FirstOrDefault(node => node.TreeId == treeId || IsUserSelectionArticle(treeId, node.TreeId));
	}

	/// <summary>
	/// Checks whether the treeId describes the path to an article value within an <see cref="UserSelectionConfiguratorOptionalArticle"/>.
	/// </summary>
	/// <param name="treeId">Is the treeId to check.</param>
	/// <param name="nodeTreeId">Is known node's treeId.</param>
	/// <returns>The result.</returns>
	private bool IsUserSelectionArticle(string treeId, string nodeTreeId)
	{
		// A key is treated as an article field only when it holds exactly one '+', so "a+b+c"
		// never matches.
		var splitString = treeId.Split('+');

		if (splitString.Length != 2)
		{
			return false;
		}

		return splitString[0] == nodeTreeId;
	}

	/// <summary>
	/// Sets the count of the list model.
	/// </summary>
	/// <param name="node">The list model.</param>
	/// <param name="count">The defined count fot the list.</param>
	private void SetListCount(UserSelectionConfiguratorBusinessObject node, int count)
	{
		// The cast yields null when the node is not a list; only list nodes are passed in from
		// SetSelection.
		UserSelectionConfiguratorListHelper.UpdateCount(Model, node as UserSelectionConfiguratorList, count, ModelInitializer);
	}

	/// <summary>
	/// Sets the selection of the node/configurator according to the type.
	/// </summary>
	private bool SetSelection(UserSelectionConfiguratorBusinessObject node, string value)
	{
		try
		{
			// List nodes take an integer count, not a value; the text "3" resizes the list to
			// three elements.
			if (node is UserSelectionConfiguratorList)
			{
				SetListCount(node, int.Parse(value, CultureInfo.InvariantCulture));
			}
			else if (node is UserSelectionConfiguratorOptionalString stringNode)
			{
				stringNode.Value = value;
			}
			else if (node is UserSelectionConfiguratorOptionalDouble doubleNode)
			{
				doubleNode.Value = double.Parse(value, CultureInfo.InvariantCulture);
			}
			else if (node is UserSelectionConfiguratorOptionalInt intNode)
			{
				intNode.Value = int.Parse(value, CultureInfo.InvariantCulture);
			}
			else if (node is UserSelectionConfiguratorOptionalBool boolNode)
			{
				// bool.Parse accepts only "True" or "False" in any letter case, so "1" or "yes"
				// fails and is logged.
				boolNode.Value = bool.Parse(value);
			}
		}
		catch (Exception)
		{
			GLog.Warning(this, $"The value {value} could not be assigned to the option {node.TreeId}.");
			return false;
		}
		// Node types not matched above are left unchanged and still count as success.
		return true;
	}

	/// <summary>
	/// Sets user selections from a dictionary.
	/// </summary>
	/// <param name="userSelections">Is the <see cref="Dictionary{TKey,TValue}"/> containing all entries for the user selections.</param>
	/// <returns>Was the selection successful.</returns>
	public bool SetUserSelections(IEnumerable<KeyValuePair<string, string>> userSelections)
	{
		var success = true;
		// Sorting by depth applies parents before children, so a list's count is set and its
		// elements exist before keys that address those elements are looked up.
		var sortedSelections = SortUserSelections(userSelections).ToList();

		foreach (var (selectionKey, value) in sortedSelections)
		{
			var node = GetNode(selectionKey);

			// A key with no matching node marks the whole run as failed but the other keys are
			// still applied.
			if (null == node)
			{
				success = false;
				continue;
			}

			// Keys with '+' address a single field of an article node and skip the empty-value
			// clearing below.
			if (selectionKey.Contains('+'))
			{
				success &= SetSelectionGroup(node, selectionKey, value);
				continue;
			}

			// An empty value clears the node rather than being parsed, so empty input never
			// reaches a parser.
			if (value == string.Empty)
			{
				ClearSelection(node);
				continue;
			}

			success &= SetSelection(node, value);
		}

		// An empty input clears every node; a non-empty input leaves nodes it does not name
		// untouched.
		if (sortedSelections.Count == 0)
		{
			ClearAllSelections();
		}

		return success;
	}

	/// <summary>
	/// Applies a selection to an article node.
	/// </summary>
	/// <param name="node">The node to update.</param>
	/// <param name="selectionKey">The identifier for the node.</param>
	/// <param name="value">The value to set.</param>
	private static bool SetSelectionGroup(UserSelectionConfiguratorBusinessObject node, string selectionKey, string value)
	{
		if (node is not UserSelectionConfiguratorOptionalArticle article)
		{
			return false;
		}

		var parts = selectionKey.Split('+');
		// GetNode only matched this node through a key with exactly one '+', so parts[1] exists
		// here.
		var key = parts[1];

		// The field name after '+' must match a property name exactly, in the same letter case;
		// unknown names return false.
		switch (key)
		{
			case nameof(UserSelectionConfiguratorOptionalArticle.Count):
				// Unlike SetSelection, a parse failure here is not caught and propagates to the
				// caller.
				article.Count = int.Parse(value, CultureInfo.InvariantCulture);
				return true;
			case nameof(UserSelectionConfiguratorOptionalArticle.Mlfb):
				article.Mlfb = value;
				return true;
			case nameof(UserSelectionConfiguratorOptionalArticle.Value):
				article.Value = bool.Parse(value);
				return true;
			case nameof(UserSelectionConfiguratorOptionalArticle.ImageUrl):
				article.ImageUrl = value;
				return true;
			case nameof(UserSelectionConfiguratorOptionalArticle.ArticleText):
				article.ArticleText = value;
				return true;
			case nameof(UserSelectionConfiguratorOptionalArticle.InfoText):
				article.InfoText = value;
				return true;
		}

		return false;
	}

	private static IEnumerable<KeyValuePair<string, string>> SortUserSelections(IEnumerable<KeyValuePair<string, string>> userSelections)
	{
		// OrderBy is stable, so keys of equal depth keep their input order.
		return userSelections.OrderBy(pair => CountTreeIdSeparators(pair.Key));
	}
}
