namespace Cyravex.TechnicalValuesTransformer.Core.Collections;

public static class IndexExtensions
{
    /// <summary>
    /// Each item with its position.
    /// </summary>
    public static Dictionary<T, int> ToIndexDictionary<T>(this IEnumerable<T> source)
    {
        var result = new Dictionary<T, int>();
        foreach (var item in source)
        {
            result.Add(item, result.Count);
        }

        return result;
    }

    /// <summary>
    /// Each position with its item.
    /// </summary>
    public static Dictionary<int, T> ToDictionaryByIndex<T>(this IEnumerable<T> source)
        => source.Select((item, index) => (item, index)).ToDictionary(x => x.index, x => x.item);

    /// <summary>
    /// The distinct items, the most frequent first (ties in order of first occurrence), so that the
    /// most used values get the shortest indices.
    /// </summary>
    public static IEnumerable<T> DistinctAndSortedByOccurrence<T>(this IEnumerable<T> source)
        => source.GroupBy(item => item).OrderByDescending(group => group.Count()).Select(group => group.Key);
}
