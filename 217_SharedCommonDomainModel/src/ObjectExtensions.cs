/*
 * Extension helpers for comparing, hashing and copying objects, sequences and dictionaries. The
 * equality helpers share one null rule: two nulls are equal, a single null is unequal, and only
 * then are contents compared. The hash helpers fold element hash codes in enumeration order, which
 * matches the order-sensitive sequence comparison. The clone helpers return null for null input.
 * The list variants build their result by materializing the lazy CloneEnumerable projection.
 */
namespace Shared.Common.DomainModel;
using System.Collections;

public static class ObjectExtensions
{
    /// <summary>
    /// Compares element by element, in order, with the default equality comparer of TSource.
    /// </summary>
    public static bool SequenceEqualSafe<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
    {
        if (first == null && second == null)
        {
            return true;
        }

        if (first == null || second == null)
        {
            return false;
        }

        return first.SequenceEqual(second);
    }
    public static bool SequenceEqualSafe(this IEnumerable first, IEnumerable second)
    {
        if (first == null && second == null)
        {
            return true;
        }

        if (first == null || second == null)
        {
            return false;
        }

        // Copying both non-generic sequences into object lists lets LINQ's SequenceEqual run;
        // items then compare through object.Equals, so boxed values such as 5 and 5 match by
        // value.
        var l1 = new List<object>();
        foreach (var item in first)
        {
            l1.Add(item);
        }

        var l2 = new List<object>();
        foreach (var item in second)
        {
            l2.Add(item);
        }

        return l1.SequenceEqual(l2);
    }

    public static bool DictionariesEqual<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
    {
        if (first == null && second == null)
        {
            return true;
        }

        // Unequal counts end early, so KeyValuePairEquals only has to look up the keys of first in
        // second.
        if (first == null || second == null || first.Count != second.Count)
        {
            return false;
        }

        return KeyValuePairEquals(first, second);
    }

    public static bool ReadOnlyDictionariesEqual<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> first, IReadOnlyDictionary<TKey, TValue> second)
    {
        if (first == null && second == null)
        {
            return true;
        }

        if (first == null || second == null || first.Count != second.Count)
        {
            return false;
        }

        return KeyValuePairEquals(first, second);
    }

    /// <summary>
    /// Scans second linearly for each key of first, matching keys with object.Equals rather than a
    /// dictionary comparer, so each lookup costs a pass over second.
    /// </summary>
    private static bool KeyValuePairEquals<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> first, IEnumerable<KeyValuePair<TKey, TValue>> second)
    {
        foreach ( var firstKeyValuePair in first)
        {
            var matches = second.Where(a => Equals(a.Key, firstKeyValuePair.Key)).Take(1).ToList();
            if (matches.Count == 0)
            {
                return false;
            }

            var secondKeyValuePair = matches[0];

            // List values are compared by content and order; if only the second value is a list,
            // the first casts to null and the pair counts as unequal.
            if (secondKeyValuePair.Value is IList l)
            {
                if ((firstKeyValuePair.Value as IList).SequenceEqualSafe(l))
                {
                    continue;
                }

                return false;
            }
            
            // Other values use the static object.Equals, which treats two nulls as equal.
            if (!Equals(firstKeyValuePair.Value, secondKeyValuePair.Value))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Calls the instance Equals of first, so an override in T decides; two nulls give true and a
    /// single null gives false.
    /// </summary>
    public static bool ObjectsEqual<T>(this T first, T second)
    {
        if (first != null && second != null)
        {
            if (!first.Equals(second))
            {
                return false;
            }
        }
        else if (first != null || second != null)
        {
            return false;
        }

        return true;
    }

    public static bool SequenceEqualsSafeOrderNoMatters<T>(this IEnumerable<T> first, IEnumerable<T> second)
    {
        if (first == null && second == null)
        {
            return true;
        }

        if (first == null || second == null)
        {
            return false;
        }

        // Sorting both sides with the default comparer makes order irrelevant but keeps duplicates
        // significant: [3,1] matches [1,3], while [1,1,2] does not match [1,2,2]. Elements must
        // therefore be comparable.
        return first.OrderBy(f => f).SequenceEqual(second.OrderBy(s => s));
    }

    public static bool SequenceEquivalentSafe<T>(this IEnumerable<T> first, IEnumerable<T> second)
    {
        if (first == null && second == null)
        {
            return true;
        }

        if (first == null || second == null)
        {
            return false;
        }

        // If TryGetNonEnumeratedCount is used as the first method to determine count, there is no need to make the conversion to list.
        // Mixing and matching the two methods gives optimal performance and always stay compliant to the IEnumerable spec.

        if (!first.TryGetNonEnumeratedCount(out var firstCount))
        {
            firstCount = first.Count();
        }
        if (!second.TryGetNonEnumeratedCount(out var secondCount))
        {
            secondCount = second.Count();
        }
        // Counts are read cheaply when the source exposes them, otherwise by enumerating once; a
        // mismatch such as 2 against 3 returns before any set is built.
        if (firstCount != secondCount)
        {
            return false;
        }

        // Example: [1,1,2] and [1,2,2] both count 3 and reduce to the set {1,2}, so they are
        // reported equivalent.
        var hashInSecond = first.ToHashSet();
        return hashInSecond.SetEquals(second);
        // this ensures that all elements in the first set are also present in the second and vice versa.
        // keep in mind that ToHashSet does not equally mean even 1:1 distribution of elements. That is only the case with unique elements.

    }

    public static int GetEnumerableHashCode<T>(this IEnumerable<T> enumerable, IEqualityComparer<IEnumerable<T>> comparer)
    {
        // Delegates to the given comparer and throws ArgumentNullException when the comparer is
        // null; the enumerable is passed on unchecked.
        return comparer is null ? throw new ArgumentNullException(nameof(comparer)) : comparer.GetHashCode(enumerable);
    }
    /// <summary>
    /// Creates an ordinal hashcode based on content hashcodes
    /// </summary>
    public static int GetEnumerableHashCode<T>(this IEnumerable<T> enumerable)
    {
        // A null sequence hashes to 0, which keeps this usable for optional collection properties.
        if (enumerable == null)
        {
            return 0;
        }

        HashCode hashCode = default;
        // Elements are added in enumeration order, so the same items in a different order usually
        // hash differently.
        foreach (var element in enumerable)
        {
            hashCode.Add(element);
        }

        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Mutates the caller's HashCode through ref, so elements can be mixed into a hash that already
    /// holds other fields; the enumerable must not be null, because foreach over null throws.
    /// </summary>
    public static void AddEnumerable<T>(this ref HashCode code, IEnumerable<T> enumerable)
    {
        foreach (var element in enumerable)
        {
            code.Add(element);
        }
    }

    /// <summary>
    /// Hashes the hasher's result for each element instead of the element itself; a null sequence
    /// or a null hasher yields 0.
    /// </summary>
    public static int GetEnumerableHashCode<T>(this IEnumerable<T> enumerable, Func<T, int> hasher)
    {
        if (enumerable == null || hasher == null)
        {
            return 0;
        }

        HashCode hashCode = default;
        foreach (var element in enumerable)
        {
            hashCode.Add(hasher(element));
        }

        return hashCode.ToHashCode();
    }

    public static List<T> CloneList<T>(this List<T> input)
        where T : ICloneable<T>
    {
        // Materializes the lazy clone projection into a new list, so each element's Clone runs
        // exactly once here; null elements stay null.
        return input is not null ? new List<T>(input.AsEnumerable().CloneEnumerable()) : null;
    }

    public static IList<T> CloneList<T>(this IList<T> input)
        where T : ICloneable<T>
    {
        return input is not null ? new List<T>(input.AsEnumerable().CloneEnumerable()) : null;
    }

    public static List<T> CloneList<T>(this List<T> input, Func<T, T> cloner)
        where T : ICloneable<T>
    {
        // Copies come from cloner, not from Clone, despite the constraint; a null cloner returns
        // null rather than a list.
        return input is null || cloner is null ? null : new List<T>(input.AsEnumerable().CloneEnumerable(cloner));
    }

    public static IReadOnlyList<T> CloneList<T>(this IReadOnlyList<T> input)
        where T : struct
    {
        // Copying struct elements into a new list duplicates their values, so no per-element clone
        // is needed.
        return input is not null ? new List<T>(input) : null;
    }
    
    public static List<string> CloneList(this List<string> input)
    {
        // Strings are immutable, so a shallow copy of the list is already independent of the
        // input.
        return input is not null ? new List<string>(input) : null;
    }
    
    public static IEnumerable<T> CloneEnumerable<T>(this IEnumerable<T> input)
        where T : ICloneable<T>
    {
        // Returns a deferred Select: every enumeration of the result clones the elements again.
        // Null elements map to default instead of calling Clone.
        return input == null ? null : input.Select(element => element == null ? default : element.Clone());
    }

    public static IEnumerable<T> CloneEnumerable<T>(this IEnumerable<T> input, Func<T, T> cloner)
    {
        return input == null || cloner is null ? null : input.Select(element => element == null ? default : cloner(element));
    }

    public static IDictionary<TKey, TValue> CloneDictionary<TKey, TValue>(this IDictionary<TKey, TValue> input, Func<TKey, TKey> keyCloner, Func<TValue, TValue> valueCloner)
    {
        if (keyCloner is null || valueCloner is null || input is null)
        {
            return null;
        }

        // The copy uses the default key comparer. Add throws if keyCloner maps two keys to equal
        // keys.
        var d = new Dictionary<TKey, TValue>(input.Keys.Count);
        foreach(var kvp in input)
        {
           var key = keyCloner(kvp.Key);
           var value = valueCloner(kvp.Value);
           d.Add(key, value);
        }

        return d;
    }

    public static IReadOnlyDictionary<TKey, TValue> CloneReadOnlyDictionary<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> input, Func<TKey, TKey> keyCloner, Func<TValue, TValue> valueCloner)
    {
        if (keyCloner is null || valueCloner is null || input is null)
        {
            return null;
        }

        // Keys is only an IEnumerable here, so LINQ Count() supplies the initial capacity.
        var d = new Dictionary<TKey, TValue>(input.Keys.Count());
        foreach (var kvp in input)
        {
            var key = keyCloner(kvp.Key);
            var value = valueCloner(kvp.Value);
            d.Add(key, value);
        }

        return d;
    }

    /// <summary>
    /// Only use with reference types, if you need performance for value types, write your own clone method
    /// </summary>
    public static T CloneSafe<T>(this ICloneable<T> input)
        where T : class
    {
        // A null input returns null instead of throwing.
        return input == null ? default : input.Clone();
    }

    /// <summary>
    /// Fast cloning of fixed-size value type arrays.
    /// For small arrays, Array.Copy outperforms Array.Clone due to avoiding the interface dispatch.
    /// </summary>
    public static T[] CloneValueArray<T>(this T[] array) where T : struct
    {
        if (array == null) return null;
        // Empty arrays return the shared Array.Empty instance rather than a new array.
        if (array.Length == 0) return Array.Empty<T>();

        var clone = new T[array.Length];
        // Copies element values; reference fields inside a struct still point to the same objects.
        Array.Copy(array, clone, array.Length);
        return clone;
    }
}
