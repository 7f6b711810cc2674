namespace Cyravex.Collections
{
    /// <summary>
    /// Index ranges of lists.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// The items from <paramref name="lowerIndex"/> to <paramref name="upperIndex"/>, both
        /// included, in list order.
        /// </summary>
        public static IList<T> GetViewBetween<T>(this IList<T> list, int lowerIndex, int upperIndex)
        {
            if (lowerIndex < 0 || upperIndex >= list.Count || lowerIndex > upperIndex + 1)
            {
                throw new ArgumentOutOfRangeException(nameof(lowerIndex));
            }

            return list.Skip(lowerIndex).Take(upperIndex - lowerIndex + 1).ToList();
        }
    }
}
