/*
 * Extension helpers for copying a dictionary through key and value cloners and for hashing and
 * comparing sequences or dictionaries when either side may be null.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation;

static class ExtensionMethods
{
    public static IDictionary<T1, T2>? CloneDictionary<T1, T2>(
        this IDictionary<T1, T2> input,
        Func<T1, T1> keyCloner,
        Func<T2, T2> valueCloner)
    where T1 : notnull
    {
        // Missing cloners give null rather than an empty dictionary; a cloned key that duplicates
        // an earlier one makes Add throw.
        if (keyCloner == null || valueCloner == null)
            return null;

        var dict = new Dictionary<T1, T2>(input.Keys.Count);

        foreach (var pair in input)
        {
            var key = keyCloner(pair.Key);
            var value = valueCloner(pair.Value);
            dict.Add(key, value);
        }

        return dict;
    }

    /// <summary>
    /// Gets the hash code of the enumerable.
    /// </summary>
    public static int GetEnumerableHashCode<T>(this IEnumerable<T> input)
    {
        if (input is null)
            return 0;

        var inputArray = input.ToArray();

        // A null sequence hashes to 0 and an empty one to 1; item hashes 3 and 5 give 3 * -7919 +
        // 5 = -23752, since the first hash seeds the fold.
        return inputArray.Length < 1
            ? 1
            : inputArray.Select(item => item is null ? 0 : item.GetHashCode())
                .Aggregate((total, nextCode) => total * -7919 + nextCode);
    }

    public static bool SequenceEqualSafe<TSource>(this IEnumerable<TSource>? first, IEnumerable<TSource>? second)
    {
        // Both are null
        if (first is null && second is null)
            return true;
        // A null on only one side yields false; otherwise elements are compared in order with
        // their default equality.
        var areEqual = first is not null && second is not null && first.SequenceEqual(second);
        return areEqual;
    }

    public static bool DictionariesEqual<T, TS>(this IReadOnlyDictionary<T, TS>? first,
        IReadOnlyDictionary<T, TS>? second) where T : notnull
    {
        return first is not null && second is not null
            ? first.SequenceEqualSafe(second)
            : first is null && second is null;
    }
}
