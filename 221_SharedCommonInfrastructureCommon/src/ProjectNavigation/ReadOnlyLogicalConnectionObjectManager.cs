/*
 * Answers logical-connection questions by delegating to a read-only object manager. It fetches the
 * connection of one type between a source and a target, tests whether such a connection exists,
 * and lists or tests all connections of one type on an object. A null result from the manager
 * counts as not connected.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Shared.Common.Infrastructure.Commons.ObjectManager;

namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class ReadOnlyLogicalConnectionObjectManager : IReadOnlyLogicalConnectionObjectManager
    {
        private IReadOnlyObjectManager ReadOnlyObjectManager { get; }

        public ReadOnlyLogicalConnectionObjectManager(IReadOnlyObjectManager readOnlyObjectManager)
        {
            ReadOnlyObjectManager = readOnlyObjectManager;
        }

        /// <summary>
        /// NotNullWhen(true) tells the compiler that the out value is non-null whenever true is
        /// returned, so callers need no extra null check.
        /// </summary>
        public bool TryGetLogicalConnection(
            SizerLogicalConnectable source,
            SizerLogicalConnectable target,
            System.Guid connectionTypeId,
            [NotNullWhen(true)] out SizerLogicalConnection? sizerLogicalConnection)
        {
            sizerLogicalConnection = ReadOnlyObjectManager.GetLogicalConnection(source, target, connectionTypeId);
            return sizerLogicalConnection != null;
        }

        /// <summary>
        /// Same lookup as TryGetLogicalConnection, but the connection itself is dropped.
        /// </summary>
        public bool AreLogicallyConnected(SizerLogicalConnectable source,
            SizerLogicalConnectable target,
            System.Guid connectionTypeId)
        {
            var connectionObject = ReadOnlyObjectManager.GetLogicalConnection(source, target, connectionTypeId);

            return connectionObject != null;
        }

        /// <summary>
        /// True when at least one connection of the given type exists for the object.
        /// </summary>
        public bool IsLogicallyConnected(SizerLogicalConnectable connectable, System.Guid connectionTypeId)
        {
            return ReadOnlyObjectManager.GetLogicalConnections(connectable, connectionTypeId).Any();
        }

        public IReadOnlyList<SizerLogicalConnection> GetLogicalConnections(SizerLogicalConnectable connectable,
            System.Guid connectionTypeId)
        {
            return ReadOnlyObjectManager.GetLogicalConnections(connectable, connectionTypeId);
        }
    }
}
