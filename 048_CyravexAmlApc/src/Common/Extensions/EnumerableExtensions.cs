namespace Cyravex.Collections;

internal static class EnumerableExtensions
{
    /// <summary>
    /// The single item as a sequence.
    /// </summary>
    public static IEnumerable<T> Yield<T>(this T item)
    {
        yield return item;
    }

    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (var item in items)
        {
            action(item);
        }
    }
}
