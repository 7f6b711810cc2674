namespace Cyravex.Collections
{
    /// <summary>
    /// Depth-first counterpart of <see cref="EnumerableExtensions.BreadthFlatten{T}" />.
    /// </summary>
    public static class EnumerableDepthFlattenExtensions
    {
        /// <summary>
        /// Each item followed by all its descendants as given by <paramref name="children" /> (depth first, pre-order).
        /// </summary>
        public static IEnumerable<T> DepthFlatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> children)
        {
            var stack = new Stack<IEnumerator<T>>();
            stack.Push(source.GetEnumerator());
            while (stack.Count > 0)
            {
                var enumerator = stack.Peek();
                if (!enumerator.MoveNext())
                {
                    stack.Pop().Dispose();
                    continue;
                }

                var item = enumerator.Current;
                yield return item;
                stack.Push((children(item) ?? Enumerable.Empty<T>()).GetEnumerator());
            }
        }
    }
}
