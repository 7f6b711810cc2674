/*
 * Flattens the graph's business objects into string key/value pairs keyed by TreeId, which the
 * persistence helper then formats. Optional strings, doubles, ints and bools give one pair each,
 * with an empty string when no value is set. An optional article expands into six pairs whose keys
 * join its TreeId and a field name with '+'. A list gives one pair holding its Count, and optional
 * values marked internal, like node types not named in the switch, give none.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using JetBrains.Annotations;
using System.Globalization;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper
{
	[PublicAPI]
	public static class UserSelectionHelper
	{
		private static KeyValuePair<string, string> CreateUserSelectionPair(UserSelectionConfiguratorBusinessObject businessObject, string value)
		{
			return new KeyValuePair<string, string>(businessObject.TreeId, value);
		}

		private static IEnumerable<KeyValuePair<string, string>> CreateUserSelectionPairList(UserSelectionConfiguratorOptionalArticle optionalArticle, IEnumerable<KeyValuePair<string, string>> keyValues)
		{
			// For example, TreeId "Root.Acc" and key "Mlfb" give the key "Root.Acc+Mlfb".
			return keyValues.Select(keyValuePair => new KeyValuePair<string, string>(optionalArticle.TreeId + "+" + keyValuePair.Key, keyValuePair.Value));
		}

		public static string GetFormattedUserSelections(IGraph model)
		{
			// Formatting of the pairs is left entirely to UserSelectionPersistenceHelper.
			return UserSelectionPersistenceHelper.GetFormattedUserSelections(GetUserSelections(model));
		}

		private static string GetCountString(UserSelectionConfiguratorList list)
		{
			return list.Count.ToString(CultureInfo.InvariantCulture);
		}

		private static string GetOptionalBoolString(UserSelectionConfiguratorOptionalBool node)
		{
			if (!node.HasValue) return string.Empty;
			// Boolean ToString gives "True" or "False" whatever the culture.
			return node.Value.ToString();
		}

		private static string GetOptionalDoubleString(UserSelectionConfiguratorOptionalDouble node)
		{
			if (!node.HasValue) return string.Empty;
			// The invariant culture writes 1.5 as "1.5" and never with a comma.
			return node.Value.ToString(CultureInfo.InvariantCulture);
		}

		private static string GetOptionalIntString(UserSelectionConfiguratorOptionalInt node)
		{
			if (!node.HasValue) return string.Empty;
			return node.Value.ToString(CultureInfo.InvariantCulture);
		}

		private static string GetOptionalStringString(UserSelectionConfiguratorOptionalString node)
		{
			return node.HasValue ? node.Value : string.Empty;
		}

		private static IEnumerable<KeyValuePair<string, string>> GetOptionalArticleValuePairs(UserSelectionConfiguratorOptionalArticle node)
		{
			// The six fields always appear in this order, so each article contributes exactly six
			// pairs.
			return new[]
			{
				new KeyValuePair<string, string>("Mlfb", node.Mlfb),
				new KeyValuePair<string, string>("ArticleText", node.ArticleText),
				new KeyValuePair<string, string>("Count", node.Count.ToString()),
				new KeyValuePair<string, string>("ImageUrl", node.ImageUrl),
				new KeyValuePair<string, string>("InfoText", node.InfoText),
				new KeyValuePair<string, string>("Value", node.Value.ToString())
			};
		}

		public static IEnumerable<KeyValuePair<string, string>> GetUserSelections(IGraph graph)
		{
			var userSelection = new List<KeyValuePair<string, string>>();

			// Pairs appear in the order the graph enumerates its nodes.
			foreach (UserSelectionConfiguratorBusinessObject node in graph.Nodes.OfType<UserSelectionConfiguratorBusinessObject>())
			{
				switch (node)
				{
					// This case comes first so that an internal node of any type deriving from the
					// optional value base is skipped before the typed cases below can match it.
					case UserSelectionConfiguratorOptionalValueBase optionalBase when optionalBase.IsInternal:
						continue;

					case UserSelectionConfiguratorOptionalString optionalString:
						userSelection.Add(CreateUserSelectionPair(optionalString, GetOptionalStringString(optionalString)));
						continue;

					case UserSelectionConfiguratorOptionalDouble optionalDouble:
						userSelection.Add(CreateUserSelectionPair(optionalDouble, GetOptionalDoubleString(optionalDouble)));
						continue;

					case UserSelectionConfiguratorOptionalInt optionalInt:
						userSelection.Add(CreateUserSelectionPair(optionalInt, GetOptionalIntString(optionalInt)));
						continue;

					case UserSelectionConfiguratorOptionalBool optionalBool:
						userSelection.Add(CreateUserSelectionPair(optionalBool, GetOptionalBoolString(optionalBool)));
						continue;

					case UserSelectionConfiguratorOptionalArticle optionalArticleSelection:
						userSelection.AddRange(CreateUserSelectionPairList(optionalArticleSelection, GetOptionalArticleValuePairs(optionalArticleSelection)));
						continue;

					// Only the list's Count is stored here; its elements add pairs only through
					// their own child nodes.
					case UserSelectionConfiguratorList listSelection:
						userSelection.Add(CreateUserSelectionPair(listSelection, GetCountString(listSelection)));
						continue;
				}
			}

			return userSelection;
		}
	}
}
