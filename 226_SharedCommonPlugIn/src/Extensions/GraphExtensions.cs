using System;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;

namespace Shared.Common.PlugIn.Extensions
{
    /// <summary>
    /// The pool of extension methods for converting  eb compatible graphs into objects and persistence managers.
    /// </summary>
    /// <remarks>
    /// Specifically the conversion generates an ObjectManger used for for object searching 
    /// and a PersistenceAccessor used for reading and writing properties from the graph.
    /// </remarks>
    public static class GraphExtensions
    {
        /// <summary>
        /// Converts an eB compatible graph into an sizer object manager. This object manager is used for
        /// project searching and finding objects.
        /// </summary>
        /// <param name="graph"> the source for the object manager</param>
        /// <returns>the object manager  <see cref="ISizerObjectManager"/></returns>
        public static ISizerObjectManager ToObjectManager(this IGraph graph)
        {
            // Fails fast on a null graph, so the accessor below is never bound to null.
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));

            // A fresh accessor per call, so two object managers built from different graphs never
            // share one.
            var editBGraphAccessor = new GraphAccessor();
            // The graph must be set before the accessor goes to the manager, which reads the graph
            // through it.
            editBGraphAccessor.Set(graph);

            return new SizerObjectManager(editBGraphAccessor);
        }

        /// <summary>
        /// Converts an eB compatible graph into an sizer @persistence accessor. This persistence accessor is used for
        /// accessing idf properties from the objects in an eB graph model..
        /// </summary>
        /// <param name="graph"> the source graph to be converted</param>
        /// <returns>the persistence accessor <see cref="IPersistenceAccessor"/></returns>
        public static IPersistenceAccessor ToPersistenceAccessor(this IGraph graph)
        {
            // Fails fast on a null graph, before any persistence is built around it.
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));

            var persistenceAccessor = new PersistenceAccessor();
            // The accessor is handed the writable property persistence, so properties can be both
            // read and written through it.
            persistenceAccessor.Set(new TstPropertyPersistence(graph));

            return persistenceAccessor;
        }

        /// <summary>
        /// Converts an eB compatible graph into a TST read only persistence. This persistence accessor is 
        /// used for from an eB graph model.
        /// </summary>
        /// <param name="graph">the source graph to be converted</param>
        /// <returns>the read only persistence accessor <see cref="IReadOnlyPropertyPersistence"/></returns>
        public static IReadOnlyPropertyPersistence ToPropertyPersistence(this IReadOnlyGraph graph)
        {
            // Fails fast on a null graph, so the read-only persistence never wraps null.
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));

            return new TstReadOnlyPropertyPersistence(graph);
        }

        /// <summary>
        /// Converts an eB compatible graph into a TST read only object manager. This object manager is used
        /// project searching and finding objects in an eB graph model.
        /// </summary>
        /// <param name="graph">the source gor the object manager </param>
        /// <returns>the read only object manager <see cref="IReadOnlyObjectManager"/></returns>
        public static IReadOnlyObjectManager ToNavigator(this IReadOnlyGraph graph)
        {
            // Fails fast on a null graph, so the navigator never wraps null.
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));

            return new ReadOnlyObjectManager(graph);
        }

        /// <summary>
        /// Converts an eB compatible graph into a read only logical connection object manager . This logical connection
        /// object manager is used for logical connection search in an eB graph model.
        /// </summary>
        /// <param name="graph">the source graph for the logical connection object manager</param>
        /// <returns>the read only logical connection object manager <see cref="IReadOnlyLogicalConnectionObjectManager"/></returns>
        public static IReadOnlyLogicalConnectionObjectManager ToLogicalConnectionNavigation(this IReadOnlyGraph graph)
        {
            // Fails fast on a null graph before the navigator is built.
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));

            // The connection search runs on top of the plain read-only navigator, so both search
            // the same graph the same way.
            return new ReadOnlyLogicalConnectionObjectManager(graph.ToNavigator());
        }
    }
}
