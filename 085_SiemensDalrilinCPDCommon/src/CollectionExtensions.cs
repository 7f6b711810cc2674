using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;

namespace Siemens.Dalrilin.CPD.Common;

/// <summary>Extensions for IEnumerable</summary>
public static class CollectionExtensions
{
	/// <summary>Embeds a value into an array containing the value passed.</summary>
	/// <typeparam name="T">Type held by the returned enumerable.</typeparam>
	/// <param name="obj">Object instance to pass.</param>
	/// <returns>An <see cref="IEnumerable{T}" /> containing <paramref name="obj" /> within an array.</returns>
	[DebuggerStepThrough]
	[Pure]
	public static IEnumerable<T> Yield<T>(this T obj)
	{
		// A fresh one-element array is made on each call; a null obj still gives one element.
		return new[] { obj };
	}

	/// <summary> Determines whether the sequence is either null or doesn't contain any elements </summary>
	/// <param name="enumerable">An <see cref="IEnumerable{T}"/> to check for emptiness</param>
	/// <typeparam name="T">The type of the enumerable</typeparam>
	/// <returns> returns <paramref name="enumerable" /> is <c>null</c> or if has no elements</returns>
	[DebuggerStepThrough]
	[Pure]
	public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
	{
		// Any() may enumerate the first element, so single-pass sequences lose it.
		return (enumerable == null) || (!enumerable.Any());
	}

	/// <summary> Returns if the sequence does not contain any elements </summary>
	/// <param name="enumerable">An <see cref="IEnumerable{T}"/> to check for emptiness</param>
	/// <typeparam name="T">The type of the enumerable</typeparam>
	/// <returns> returns <paramref name="enumerable" />  has no elements</returns>
	[DebuggerStepThrough]
	[Pure]
	public static bool IsEmpty<T>(this IEnumerable<T> enumerable)
	{
		// A null enumerable throws ArgumentNullException from Any().
		return !enumerable.Any();
	}

	/// <summary> Produces the set difference of two sequences. Uses the default comparer for type T </summary>
	/// <param name="enumerable">An <see cref="IEnumerable{T}"/> to exclude the items from</param>
	/// <param name="item">the element to exclude</param>
	/// <typeparam name="T">The type of the enumerable</typeparam>
	/// <returns> returns <paramref name="enumerable" /> containing the elements except the <paramref name="item" /></returns>
	[DebuggerStepThrough]
	[Pure]
	public static IEnumerable<T> ExceptItem<T>(this IEnumerable<T> enumerable, T item)
	{
		// ReSharper disable once AssignNullToNotNullAttribute
		return enumerable.Except(item.Yield());
	}

	/// <summary> Filters the elements of an IEnumerable based on a specified type, excluding all null values </summary>
	/// <param name="enumerable">An <see cref="IEnumerable"/> to filter the element within </param>
	/// <typeparam name="T">The type of the enumerable</typeparam>
	/// <returns> returns <paramref name="enumerable" /> containing the not null elements </returns>
	[DebuggerStepThrough]
	[Pure]
	public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> enumerable)
		where T : class
	{
		// OfType<T> drops null elements because a null never passes a type test.
		return enumerable.OfType<T>();
	}

	/// <summary> Filters the elements of an IEnumerable based on a specified type, excluding all null values </summary>
	/// <param name="enumerable">An <see cref="IEnumerable{T}"/> to filter the element within </param>
	/// <typeparam name="T">The type of the enumerable</typeparam>
	/// <returns> returns <paramref name="enumerable" /> containing the not null elements </returns>
	[DebuggerStepThrough]
	[Pure]
	public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> enumerable)
		where T : struct
	{
		return enumerable.Where(item => item.HasValue).Select(item => item.Value);
	}

	/// <summary>
	/// Projects each element of a sequence into a new form and omits null results from the output.
	/// If the transform returns null for any items, these will not preset in the results. 
	/// </summary>
	/// <param name="enumerable">The <see cref="IEnumerable{T}"/> to filter</param>
	/// <param name="selector">A transform function to select an element based on current items being enumerated</param>
	/// <typeparam name="TSource">The type of the source enumerable</typeparam>
	/// <typeparam name="TResult">the result type</typeparam>
	/// <returns>enumerable result with no null items</returns>
	[DebuggerStepThrough]
	[Pure]
	public static IEnumerable<TResult> SelectWhereNotNull<TSource, TResult>(this IEnumerable<TSource> enumerable,
		System.Func<TSource, TResult> selector)
		where TResult : class
	{
		// Each selector result is tested for null once; the projection runs lazily at enumeration.
		return enumerable.Select(selector).Where(item => item != null);
	}

	/// <summary>
	/// Projects each element of a sequence into a new form and omits null results from the output.
	/// If the transform returns null for any items, these will not preset in the results. 
	/// </summary>
	/// <param name="enumerable">The <see cref="IEnumerable{T}"/> to filter</param>
	/// <param name="selector">A transform function to select an element based on current items being enumerated</param>
	/// <typeparam name="TSource">The type of the source enumerable</typeparam>
	/// <typeparam name="TResult">the result type</typeparam>
	/// <returns>enumerable result with no null items</returns>
	[DebuggerStepThrough]
	[Pure]
	public static IEnumerable<TResult> SelectWhereNotNull<TSource, TResult>(this IEnumerable<TSource> enumerable,
		System.Func<TSource, TResult?> selector)
		where TResult : struct
	{
		// Nullable results are unwrapped, so the output holds plain TResult values.
		return enumerable.Select(selector).Where(item => item.HasValue).Select(item => item.Value);
	}

	/// <summary> Returns <paramref name="enumerable" /> or an <see cref="IEnumerable{T}"/> containing no elements </summary>
	/// <param name="enumerable">An <see cref="IEnumerable{T}"/> to check for null</param>
	/// <typeparam name="T">The type of the enumerable</typeparam>
	/// <returns> returns <paramref name="enumerable" /> is <c>null</c> or an <see cref="IEnumerable{T}"/> that contains no elements </returns>
	[DebuggerStepThrough]
	public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> enumerable)
	{
		// Only null is replaced; a non-null empty sequence is returned as it is.
		return enumerable ?? Enumerable.Empty<T>();
	}

	/// <summary>
	/// Searches for the specified object and returns the index of its first occurrence in a one-dimensional <see cref="System.Array" />.
	/// </summary>
	/// <param name="value">The object to locate in <paramref name="array" />.</param>
	/// <returns>
	/// The index of the first occurrence of value in array, if found; otherwise, the lower bound of the array minus
	/// one.
	/// </returns>
	[DebuggerStepThrough]
	public static int IndexOf<T>(this T[] array, T value)
	{
		// A null array throws ArgumentNullException; a miss gives -1 for zero-based arrays.
		return System.Array.IndexOf(array, value);
	}

	/// <summary>
	/// Replaces the <paramref name="oldItem" /> with the <paramref name="newItem" /> in the <paramref name="collection" />
	/// </summary>
	/// <param name="collection">The collection to replace in</param>
	/// <param name="oldItem">The item to replace</param>
	/// <param name="newItem">The new item</param>
	/// <typeparam name="T">The collection item type</typeparam>
	/// <returns><c>true</c> If the <paramref name="oldItem" /> was replaced, otherwise <c>false</c></returns>
	[DebuggerStepThrough]
	public static bool Replace<T>(this IList<T> collection, T oldItem, T newItem)
	{
		if (collection == null)
		{
			throw new System.ArgumentNullException(nameof(collection));
		}

		var hasReplaced = false;
		// Null is handled apart, so Equals is never called on a null reference.
		if (oldItem == null)
		{
			for (int i = 0; i < collection.Count; i++)
			{
				if (collection[i] != null) continue;
				hasReplaced = true;
				// Every matching element is replaced, not only the first.
				collection[i] = newItem;
			}
		}
		else
		{
			var oldItemCopy = oldItem;
			for (int i = 0; i < collection.Count; i++)
			{
				var item = collection[i];
				// Null entries are skipped because calling Equals on them would throw.
				if (item == null || !item.Equals(oldItemCopy)) continue;
				hasReplaced = true;
				collection[i] = newItem;
			}
		}

		return hasReplaced;
	}

	/// <summary>
	/// Replaces the all items in the <paramref name="collection" /> that are not already <paramref name="newItem" />,
	/// with <paramref name="newItem" /> for those that evaluate true by the <paramref name="predicate" />.
	/// </summary>
	/// <param name="collection">The collection to replace in</param>
	/// <param name="predicate">The <see cref="System.Func{TResult}" /> to evaluate items</param>
	/// <param name="newItem">The item value used to replace the <paramref name="collection" />s original value</param>
	/// <typeparam name="T">The collection item type</typeparam>
	/// <returns><c>true</c> If an item was replaced, otherwise <c>false</c></returns>
	[DebuggerStepThrough]
	public static bool ReplaceWhere<T>(this IList<T> collection, System.Func<T, bool> predicate, T newItem)
	{
		if (predicate == null)
		{
			throw new System.ArgumentNullException(nameof(predicate));
		}

		if (collection == null)
		{
			throw new System.ArgumentNullException(nameof(collection));
		}

		var hasReplaced = false;

		for (int i = 0; i < collection.Count; i++)
		{
			var item = collection[i];
			// Elements that are already newItem by reference are never passed to the predicate and
			// never count as replaced.
			if (!ReferenceEquals(item, newItem) && predicate(item)) // perf: first check newItem and then invoke the predicate
			{
				hasReplaced = true;
				collection[i] = newItem;
			}
		}

		return hasReplaced;
	}
}
