/*
 * Manages list nodes whose elements are named after their Sorting index, while the list's Count is
 * kept in step with the number of element children. Adding builds an element from the current
 * Count, links it under the list, runs the initializer and raises Count. Removing takes the node
 * out of the graph, renumbers the remaining elements 0..n-1 in Sorting order and rewrites the
 * TreeIds of their whole subtrees. UpdateCount grows or shrinks a list by repeating these two
 * steps.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Globalization;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper
{
	public static class UserSelectionConfiguratorListHelper
	{
		public static UserSelectionConfiguratorListElement AddNewListElement(IGraph graph, UserSelectionConfiguratorList list, IModelInitializer listElementInitializer)
		{
			var listElement = new UserSelectionConfiguratorListElement(list.Count);
			SetElementNameAndTreeId(list, listElement);

			UserSelectionConfiguratorHelper.AddNode(graph, list, listElement);
			// The initializer runs only after the element is in the graph and linked to the list.
			listElementInitializer.InitializeListElement(graph, list, listElement);

			list.Count++;
			return listElement;
		}

		private static void AdjustChildrenTreeIds(IGraph graph, UserSelectionConfiguratorBusinessObject parent)
		{
			foreach (UserSelectionConfiguratorBusinessObject child in UserSelectionConfiguratorHelper.GetChildren(graph, parent))
			{
				// The child's name is kept; only its TreeId is rebuilt from the parent's already
				// updated TreeId, depth first.
				UserSelectionConfiguratorHelper.SetNameAndTreeId(child.Name, parent, child);
				AdjustChildrenTreeIds(graph, child);
			}
		}

		private static void AdjustTreeIds(IGraph graph, UserSelectionConfiguratorList list)
		{
			int counting = 0;

			foreach (UserSelectionConfiguratorListElement listElement in GetOrderedChildren(graph, list))
			{
				// Closes gaps left by a removal: elements sorted 0, 2 become 0, 1, with names and
				// TreeIds ending in ".0" and ".1".
				listElement.Sorting = counting;
				SetElementNameAndTreeId(list, listElement);

				AdjustChildrenTreeIds(graph, listElement);

				counting++;
			}
		}

		private static void CutOff(IGraph graph, UserSelectionConfiguratorList list, int count)
		{
			// Count and the ordered snapshot are taken before any removal, because each
			// RemoveListElement call lowers Count and renumbers Sorting; the snapshot still holds
			// the original objects by index.
			int oldCount = list.Count;
			List<UserSelectionConfiguratorListElement> listElements = GetOrderedChildren(graph, list).ToList();

			// From Count 5 to 3 this removes snapshot entries 3 and 4.
			for (var i = count; i < oldCount; i++)
			{
				RemoveListElement(graph, list, listElements[i]);
			}
		}

		private static void FillUp(IGraph graph, UserSelectionConfiguratorList list, int count, IModelInitializer listElementInitializer)
		{
			// From Count 2 to 4 this adds two elements; when count is not above Count, nothing is
			// added.
			for (var i = list.Count; i < count; i++)
			{
				AddNewListElement(graph, list, listElementInitializer);
			}
		}

		public static IEnumerable<UserSelectionConfiguratorListElement> GetOrderedChildren(IGraph graph, UserSelectionConfiguratorList list)
		{
			return UserSelectionConfiguratorHelper.GetChildren(graph, list).OfType<UserSelectionConfiguratorListElement>().OrderBy(child => child.Sorting);
		}

		public static UserSelectionConfiguratorList GetParentList(IGraph model, UserSelectionConfiguratorListElement listElement)
		{
			return (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetParent(model, listElement);
		}

		public static void UpdateCount(IGraph graph, UserSelectionConfiguratorList list, int count, IModelInitializer listElementInitializer)
		{
			FillUp(graph, list, count, listElementInitializer);
			// After FillUp, CutOff removes nothing when growing, because its loop starts at count
			// and Count already equals it.
			CutOff(graph, list, count);

			list.Count = count;
		}

		public static void RemoveListElement(IGraph graph, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
		{
			// Only elements reached through the list's composite edges can be removed; anything
			// else throws.
			if (!UserSelectionConfiguratorHelper.GetChildren(graph, list).Contains(element))
			{
				throw new UserSelectionConfiguratorException("Tried to remove a list element that does not exist in the list.");
			}

			// The node leaves the graph before renumbering so it is not given a new Sorting.
			graph.RemoveNode(element);
			AdjustTreeIds(graph, list);

			list.Count--;
		}

		private static void SetElementNameAndTreeId(UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
		{
			// The invariant culture keeps names such as "10" the same on every machine.
			UserSelectionConfiguratorHelper.SetNameAndTreeId(element.Sorting.ToString(CultureInfo.InvariantCulture), list, element);
		}
	}
}
