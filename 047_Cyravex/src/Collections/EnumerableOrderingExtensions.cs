// Sequence helpers that the order list, slot list, article catalog print and the MLFB converter call (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Collections
{
    public static class EnumerableOrderingExtensions
    {
        /// <summary>The items without repeats, two items being the same when <paramref name="equals" /> says so; the first one stays.</summary>
        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source, Func<T, T, bool> equals)
        {
            var kept = new List<T>();
            foreach (var item in source)
            {
                if (kept.Any(keptItem => equals(keptItem, item)))
                {
                    continue;
                }

                kept.Add(item);
                yield return item;
            }
        }

        /// <summary>
        /// The items whose key the sequence holds, in the order of the sequence (items with the same key keep their
        /// order); items whose key it does not hold are left out.
        /// </summary>
        public static IEnumerable<T> OrderBySequence<T, TKey>(this IEnumerable<T> source, IEnumerable<TKey> sequence, Func<T, TKey> keySelector)
        {
            var positions = new Dictionary<TKey, int>();
            var index = 0;
            foreach (var key in sequence)
            {
                if (key != null && !positions.ContainsKey(key))
                {
                    positions[key] = index;
                }

                index++;
            }

            return source.Where(item => keySelector(item) is { } key && positions.ContainsKey(key))
                         .OrderBy(item => positions[keySelector(item)]);
        }

        /// <summary>The number of levels of the trees: 1 for items without children, 0 for no items.</summary>
        public static int GetMaxDepth<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> children)
        {
            if (source == null)
            {
                return 0;
            }

            var max = 0;
            foreach (var item in source)
            {
                max = Math.Max(max, 1 + GetMaxDepth(children(item), children));
            }

            return max;
        }
    
        /// <summary>
        /// Maps a tree: each item becomes a target, the items that <paramref name="children" /> gives for it are mapped the
        /// same way, and <paramref name="setChildren" /> hands the mapped children to their mapped parent.
        /// </summary>
        public static IEnumerable<TTarget> MapTree<TSource, TTarget>(this IEnumerable<TSource> source, Func<TSource, TTarget> map,
            Func<TSource, IEnumerable<TSource>> children, Action<TTarget, IEnumerable<TTarget>> setChildren)
        {
            var targets = new List<TTarget>();
            foreach (var item in source ?? Enumerable.Empty<TSource>())
            {
                var target = map(item);
                var mappedChildren = MapTree(children(item) ?? Enumerable.Empty<TSource>(), map, children, setChildren).ToList();
                setChildren(target, mappedChildren);
                targets.Add(target);
            }

            return targets;
        }
    }
}
