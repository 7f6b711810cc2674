using System;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Structures
{
    /// <summary>
    /// Provides the state of the expander for the default and the registered column
    /// selection contexts.
    /// </summary>
    public class ExpanderSyncPersistentStorage : IExpanderSyncPersistentStorage
    {
        /// <summary>
        /// The identifier of the storage which holds the expander states.
        /// </summary>
        private static readonly Guid ExpanderSyncGuid = new Guid("9A363E58-50B5-4C4C-9122-0525BDDDAA95");

        /// <summary>
        /// The storage for the expander context collection.
        /// </summary>
        private IPersistentStorage _persistentStorage;

        /// <summary>
        /// Ctor of the <see cref="ExpanderSyncPersistentStorage"/>.
        /// </summary>
        /// <param name="container">The container which holds the expander context collection.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="container"/> is <see langword="null"/>.
        /// </exception>
        public ExpanderSyncPersistentStorage(IPersistentStorageContainer container)
        {
            ArgumentNullException.ThrowIfNull(container);

            // The storage is picked from the container's current one and replaced whenever that
            // changes.
            _persistentStorage = container.GetStorage(ExpanderSyncGuid);
            // The handler keeps this instance in sync; the container holds a reference to it
            // through the event.
            container.CurrentStorageChanged += ReloadPersistentStorage;
        }

        /// <inheritdoc />
        public bool GetExpanderState(string businessId, ExpanderContext context, bool fallback = true)
        {
            ArgumentNullException.ThrowIfNull(businessId);

            // Undefined is rejected because it has no meaningful storage key.
            if (ExpanderContext.Undefined == context)
            {
                throw new ArgumentOutOfRangeException(paramName: "context", context, $"Invalid value of parameter (VALUE: {context})");
            }

            // Unsaved states return the fallback, which defaults to expanded.
            if (!_persistentStorage.TryGetValue(businessId, context.ToString(), out bool value))
            {
                return fallback;
            }

            return value;
        }

        private void ReloadPersistentStorage(object sender, EventArgs args)
        {
            // Events from other senders are ignored and the old storage is kept.
            if (sender is not IPersistentStorageContainer container)
            {
                return;
            }
            _persistentStorage = container.GetStorage(ExpanderSyncGuid);
        }

        public void SetExpanderState(string businessId, bool isExpanded, ExpanderContext context)
        {
            // Unlike the getter, an empty id is also rejected here, yet reported as a null
            // argument.
            if (string.IsNullOrEmpty(businessId))
            {
                throw new System.ArgumentNullException(nameof(businessId));
            }

            if (ExpanderContext.Undefined == context)
            {
                throw new ArgumentOutOfRangeException(paramName: "context", context, $"Invalid value of parameter (VALUE: {context})");
            }

            _persistentStorage.SetValue(businessId, context.ToString(), isExpanded);
        }
    }
}
