/*
 * Resolves a graph object id to the object the graph holds under it by trying groups first, then
 * devices, then articles, and returns the first non-null result. The four overloads repeat this
 * order for writable and read-only graphs and return either a property container or an accessor.
 * Each overload throws ArgumentNullException for a null graph, while the id goes to the graph
 * unchecked.
 */
using Cyravex.Plugin;

using System;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public static class GraphExtensions
    {
        public static IPropertyContainer GetPropertyContainer(
            this IGraph graph,
            string graphObjectId)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            // Groups are looked up first, so an id that matched both a group and a device would
            // resolve to the group.
            IPropertyContainer group = graph.GetGroup(graphObjectId);

            if (group == null)
            {
                group = graph.GetDevice(graphObjectId);
            }

            if (group == null)
            {
                group = graph.GetArticle(graphObjectId);
            }

            // When no group, device or article matches, this returns null despite the non-nullable
            // return type, so callers must check the result.
            return group;
        }

        public static IReadOnlyPropertyContainer GetPropertyContainer(
            this IReadOnlyGraph graph,
            string graphObjectId)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            IReadOnlyPropertyContainer group = graph.GetGroup(graphObjectId);

            if (group == null)
            {
                group = graph.GetDevice(graphObjectId);
            }

            if (group == null)
            {
                group = graph.GetArticle(graphObjectId);
            }

            return group;
        }

        /// <summary>
        /// Uses the same group, device, article order as GetPropertyContainer, but the nullable
        /// accessor return type makes the no-match null explicit.
        /// </summary>
        public static IReadOnlyAccessor? GetGraphAccessor(
            this IReadOnlyGraph graph,
            string graphObjectId)
        {
            ArgumentNullException.ThrowIfNull(graph);

            IReadOnlyAccessor? accessor = graph.GetGroup(graphObjectId);

            if (accessor == null)
            {
                accessor = graph.GetDevice(graphObjectId);
            }

            if (accessor == null)
            {
                accessor = graph.GetArticle(graphObjectId);
            }

            return accessor;
        }

        public static IAccessor? GetGraphAccessor(
            this IGraph graph,
            string graphObjectId)
        {
            ArgumentNullException.ThrowIfNull(graph);

            IAccessor? accessor = graph.GetGroup(graphObjectId);

            if (accessor == null)
            {
                accessor = graph.GetDevice(graphObjectId);
            }

            if (accessor == null)
            {
                accessor = graph.GetArticle(graphObjectId);
            }

            return accessor;
        }
    }
}
