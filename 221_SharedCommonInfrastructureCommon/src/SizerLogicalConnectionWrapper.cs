using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons
{
    /// <summary>
    /// This is a helper class for connecting sizer objects together.
    /// </summary>
    public sealed class SizerLogicalConnectionWrapper
    {
        /// <summary>
        /// Used for read-only queries, while writes go through the ISizerObjectManager passed to
        /// each call.
        /// </summary>
        private readonly IReadOnlyLogicalConnectionObjectManager _navigator;

        private readonly SizerLogicalConnectable _source;
        private readonly Guid _connectionTypeId;

        /// <summary>
        /// Binds one source and one connection type; every method works on that pair only.
        /// </summary>
        public SizerLogicalConnectionWrapper(IReadOnlyLogicalConnectionObjectManager navigator, SizerLogicalConnectable source, Guid connectionTypeId)
        {
            _navigator = navigator;
            _source = source;
            _connectionTypeId = connectionTypeId;
        }

        /// <summary>
        /// Connects <paramref name="source"/> to the <paramref name="target"/> with <paramref name="connectionTypeId"/>.
        /// </summary>
        public void Connect(ISizerObjectManager objectManager, SizerLogicalConnectable target)
        {
            Connect(objectManager, target, null);
        }

        /// <summary>
        /// Connects <paramref name="source"/> to the <paramref name="target"/> with <paramref name="connectionTypeId"/>.
        /// Calls <paramref name="writeAction"/> if there is one.
        /// </summary>
        public void Connect(ISizerObjectManager objectManager, SizerLogicalConnectable target, Action<SizerLogicalConnection>? writeAction)
        {
            ArgumentNullException.ThrowIfNull(objectManager, nameof(objectManager));

            // writeAction gets the new connection right after creation, so callers can set its
            // data in the same step.
            var connection = objectManager.CreateLogicalConnection(_source, target, _connectionTypeId);
            writeAction?.Invoke(connection);
        }

        /// <summary>
        /// Disconnects the <paramref name="source"/> connection with the specified <paramref name="connectionTypeId"/> with the target. Even if the source has no such connection.
        /// </summary>
        public void Disconnect(ISizerObjectManager objectManager, SizerObject target)
        {
            ArgumentNullException.ThrowIfNull(objectManager, nameof(objectManager));

            objectManager.DeleteLogicalConnection(_source, target, _connectionTypeId);
        }

        /// <summary>
        /// Disconnects the <paramref name="source"/> connection with the specified <paramref name="connectionTypeId"/> with all targets. Even if the source has no such connection.
        /// </summary>
        public void DisconnectAll(ISizerObjectManager objectManager)
        {
            ArgumentNullException.ThrowIfNull(objectManager, nameof(objectManager));

            // Removes only the logical connections of the source with _connectionTypeId.
            foreach (var target in _navigator.GetLogicalConnections(_source, _connectionTypeId).Select(lc => lc.GetTarget()).ToList())
            {
                if (target != null)
                {
                    objectManager.DeleteLogicalConnection(_source, target, _connectionTypeId);
                }
            }
        }

        /// <summary>
        /// Returns true, if the source has any logical connection with specified <see cref="_connectionTypeId"/>, returns false otherwise.
        /// </summary>
        public bool HasConnections()
        {
            return _navigator.IsLogicallyConnected(_source, _connectionTypeId);
        }

        /// <summary>
        /// Returns true, if there is an existing logical connection between source and target with specified <see cref="_connectionTypeId"/>, returns false otherwise.
        /// </summary>
        public bool IsExists(SizerLogicalConnectable target)
        {
            return _navigator.AreLogicallyConnected(_source, target, _connectionTypeId);
        }

        /// <summary>
        /// Returns all logical connections.
        /// </summary>
        public IEnumerable<SizerLogicalConnection> GetConnections()
        {
            return _navigator.GetLogicalConnections(_source, _connectionTypeId);
        }

        /// <summary>
        /// Writes logical connection with <paramref name="target"/>. Expects exactly one connector or throws an exception.
        /// </summary>
        public void WriteIntoSingle(SizerObject target, Action<SizerLogicalConnection> writeAction)
        {
            ArgumentNullException.ThrowIfNull(target, nameof(target));
            ArgumentNullException.ThrowIfNull(writeAction, nameof(writeAction));

            // Single throws when the source has no connection to this target of this type, or has
            // more than one.
            var logicalConnection = _navigator.GetLogicalConnections(_source, _connectionTypeId).Single(lc => lc.GetTarget()?.ObjectId == target.ObjectId);

            writeAction(logicalConnection);
        }

        /// <summary>
        /// Reads logical connection with <paramref name="target"/>. Expects exactly one connector or throws an exception.
        /// </summary>
        public T ReadFromSingle<T>(SizerObject target, Func<SizerLogicalConnection, T> readerFunc)
        {
            ArgumentNullException.ThrowIfNull(target, nameof(target));
            ArgumentNullException.ThrowIfNull(readerFunc, nameof(readerFunc));

            // Same lookup as in WriteIntoSingle, so it throws in the same cases.
            var logicalConnection = _navigator.GetLogicalConnections(_source, _connectionTypeId).Single(lc => lc.GetTarget()?.ObjectId == target.ObjectId);

            return readerFunc(logicalConnection);
        }

        /// <summary>
        /// Reads logical connection with all target.
        /// </summary>
        public IEnumerable<T> ReadFromAll<T>(Func<IEnumerable<SizerLogicalConnection>, IEnumerable<T>> readerFunc)
        {
            ArgumentNullException.ThrowIfNull(readerFunc, nameof(readerFunc));

            // The whole sequence goes to readerFunc, which decides how far to enumerate it.
            var logicalConnection = _navigator.GetLogicalConnections(_source, _connectionTypeId);

            return readerFunc(logicalConnection);
        }
    }
}
