// Stand-in for Unity 2/3's Microsoft.Practices.ObjectBuilder2.EnumerableExtensions, written from its callers:
// ForEach runs an action on every item of a sequence (Unity 5 no longer ships ObjectBuilder2).
namespace Microsoft.Practices.ObjectBuilder2
{
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            ArgumentNullException.ThrowIfNull(sequence);
            ArgumentNullException.ThrowIfNull(action);
            foreach (var item in sequence)
            {
                action(item);
            }
        }
    }
}
