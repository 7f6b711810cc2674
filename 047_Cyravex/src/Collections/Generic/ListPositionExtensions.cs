// IsLast and TryGet (missing from the first commit; written from their callers in 080's portal view: the bread crumb bar asks
// whether an entry is its last one, the configurations tab list reads a tab by index that may not exist yet).
namespace Cyravex.Collections.Generic
{
    public static class ListPositionExtensions
    {
        /// <summary>
        /// True if <paramref name="item" /> is the list's last entry (by Equals); an empty list has none.
        /// </summary>
        public static bool IsLast<T>(this IList<T> list, T item)
        {
            return list.Count > 0 && Equals(list[list.Count - 1], item);
        }

        /// <summary>
        /// The entry at <paramref name="index" />, or the default value when the index lies outside the list.
        /// </summary>
        public static T TryGet<T>(this IList<T> list, int index)
        {
            return index >= 0 && index < list.Count ? list[index] : default;
        }
    }
}
