/*
 * Keeps the integer Sorting values of ISorting elements ordered. It finds the next free value,
 * swaps an element with a neighbour, or renumbers the elements into a run. Elements are changed in
 * place, and the methods return them ordered by Sorting.
 */
namespace Cyravex.Business.ProductDefinition.Helper;

public static class SortHelper
{
	/// <summary>
	/// Returns one above the highest value: 2 and 7 give 8, and an empty input gives 1.
	/// </summary>
	public static int GetNextFreeSorting(IEnumerable<ISorting> elements)
	{
		var result = 0;
		var sorted = elements.OrderBy(el => el.Sorting).ToList();
		if (sorted.Any())
		{
			result = sorted.Last().Sorting + 1;
		}
		else
		{
			result += 1;
		}

		return result;
	}

	public static IEnumerable<T> MoveDown<T>(IEnumerable<T> elements, ISorting element) where T : ISorting
	{
		var sorted = elements.OrderBy(s => s.Sorting).ToList();

		// Swaps with the lowest value above the element's: for 1, 3 and 5 with the element at 3,
		// the element becomes 5 and the neighbour 3.
		var next = sorted.FirstOrDefault(el => el.Sorting > element.Sorting);
		var nextSorting = element.Sorting;

		if (next != null)
		{
			element.Sorting = next.Sorting;
			next.Sorting = nextSorting;
		}
		else if (sorted.Any(s => s.Sorting == element.Sorting && !ReferenceEquals(s, element)))
		{
			sorted = Reorder(sorted, 0).ToList();
		}

		return sorted.OrderBy(el => el.Sorting);
	}

	public static IEnumerable<T> MoveUp<T>(IEnumerable<T> elements, ISorting element) where T : ISorting
	{
		var sorted = elements.OrderBy(s => s.Sorting).ToList();

		var previous = sorted.LastOrDefault(el => el.Sorting < element.Sorting);
		var previousSorting = element.Sorting;

		if (previous != null)
		{
			element.Sorting = previous.Sorting;
			previous.Sorting = previousSorting;
		}
		else if (sorted.Any(s => s.Sorting == element.Sorting && !ReferenceEquals(s, element)))
		{
			sorted = Reorder(sorted, 0).ToList();
		}

		return sorted.OrderBy(el => el.Sorting);
	}

	/// <summary>
	/// The lowest element is set to beginWith before renumbering, so numbering starts at beginWith
	/// + 1. For example, 4, 4 and 9 with beginWith 0 become 1, 2 and 3.
	/// </summary>
	public static IEnumerable<T> Reorder<T>(IEnumerable<T> elements, int beginWith) where T : ISorting
	{
		var first = elements.OrderBy(s => s.Sorting).FirstOrDefault();
		var result = Enumerable.Empty<T>();
		if (first == null)
		{
			return result;
		}
		first.Sorting = beginWith;
		result = Reorder(elements.ToList());

		return result;
	}

	public static IEnumerable<T> Reorder<T>(IEnumerable<T> elements) where T : ISorting
	{
		var sorted = elements.OrderBy(s => s.Sorting).ToList();

		ISorting? previous = null;
		foreach (var t in sorted)
		{
			// The first element is compared with itself and so gains one: 3, 3 and 5 become 4, 5
			// and 6.
			if (previous == null)
			{
				previous = t;
			}
			t.Sorting = previous.Sorting + 1;
			previous = t;
		}

		return sorted.OrderBy(s => s.Sorting);
	}
}
